/// <summary>
/// Enemy kinds numbered from 0 to 4, with SHIP as 4.
/// </summary>
public enum ENEMYTYPE : int
{
    STORMTROOPER = 0,
    TIVFIGHTER = 1,
    JELLYENEMY = 2,
    DROITEKA = 3,
    SHIP=4
}
