/*
 * Maps a GUNTYPE value to a new gun object built around the given transform. Any value not listed
 * in the switch gives null, so callers must handle a missing gun.
 */
using UnityEngine;

public class GunFactory
{
    public static GunBase createGun(GUNTYPE type, Transform obj)
    {
        switch (type)
        {
            case GUNTYPE.LASER_GUN:
                return new LaserGun(obj);
            case GUNTYPE.ROKET_GUN:
                return new RocketGun(obj);
            case GUNTYPE.FLAMETHROWER_GUN:
				return new FlamethrowerGun(obj);
			case GUNTYPE.GATLING_GUN:
				return new GatlingGun(obj);
			case GUNTYPE.PLASMA_GUN:
				return new PlasmaGun(obj);
			case GUNTYPE.SHOOT_GUN:
				return new ShootGun(obj);
			case GUNTYPE.DISK_GUN:
				return new DiskGun(obj);
            default:
                return null;
        }
    }
}
