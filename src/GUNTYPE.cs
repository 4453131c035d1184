/// <summary>
/// Gun kinds with explicit codes; PLASMA_GUN and SHOOT_GUN follow as 16 and 17.
/// </summary>
public enum GUNTYPE
{
    LASER_GUN = 7,
    ROKET_GUN = 9,
    FLAMETHROWER_GUN = 12,
    GATLING_GUN = 15,
    PLASMA_GUN,
    SHOOT_GUN,
    DISK_GUN = 22
}
