/*
 * Holds difficulty-based enemy and hazard settings in static fields that other scripts read
 * directly, such as LaserWall reading movingLaserSpeed. UpdateDifficultyLevel copies one of three
 * preset tables into the fields, chosen by the profile's optionsDifficulty. Start calls it, and
 * because it is public and static it can be called again when the option changes. A value matching
 * none of easy, medium or hard leaves the fields as they were, which is zero before any call. A
 * reader that runs before this Start gets those earlier values.
 */
using UnityEngine;

public class gameConfigFile : MonoBehaviour {
    public static float   meleEnemyStormtrooperSpeed;
    public static int     meleEnemyStormtrooperLife;
    public static int     meleEnemyStormtrooperDamage;

    public static float   meleEnemyBugSpeed;
    public static int     meleEnemyBugLife;
    public static int     meleEnemyBugDamage;

    public static int rangeEnemyTiv_fighterLife;
    public static int rangeEnemyTiv_fighterDamage;
    public static float rangeEnemyTiv_fighterSpeed;

    /// <summary>
    /// From here on the speeds are ints, except BosLevel10EnemySpeed and movingLaserSpeed.
    /// </summary>
    public static int shipEnemySpeed;
    public static int shipEnemyLife;

    public static int droitekaEnemySpeed;
    public static int droitekaEnemyLife;

    public static int jellyEnemySpeed;
    public static int jellyEnemyLife;

    public static int touretEnemyLife;
        
    public static int BosLevel2EnemySpeed;
    public static int BosLevel2EnemyLife;

    public static int BosLevel4EnemySpeed;
    public static int BosLevel4EnemyLife;

    public static int BosLevel6EnemySpeed;
    public static int BosLevel6EnemyLife;

    public static float BosLevel10EnemySpeed;
    public static int BosLevel10EnemyLife;
    public static int BosLevel10EnemyDamage;

    /// <summary>
    /// LaserWall reads this in its Start to set its PathFollower speed.
    /// </summary>
    public static float movingLaserSpeed;

    void Start () {
        UpdateDifficultyLevel();
    }

    public static void UpdateDifficultyLevel() {
        // Each of the three blocks assigns all 26 fields, so whichever one runs replaces every
        // earlier value.
        if(Persistence.currentProfiles.user.optionsDifficulty == (int)DIFFICULTY_LEVEL.easy) {
            meleEnemyStormtrooperSpeed = 2.0f;
            // Hard uses the same stormtrooper life and damage as easy (80 and 30); medium has the
            // highest (100 and 50).
            meleEnemyStormtrooperLife = 80;
            meleEnemyStormtrooperDamage = 30;

            BosLevel10EnemySpeed = 4;
            BosLevel10EnemyLife = 8000;
            BosLevel10EnemyDamage = 40;

            meleEnemyBugSpeed = 5.0f;
            meleEnemyBugLife = 140;
            meleEnemyBugDamage = 1;

            rangeEnemyTiv_fighterLife = 100;
            rangeEnemyTiv_fighterDamage = 10;
            rangeEnemyTiv_fighterSpeed = 1.0f;

            shipEnemySpeed = 2;
            shipEnemyLife = 200;

            droitekaEnemySpeed = 3;
            droitekaEnemyLife = 200;

            jellyEnemySpeed = 3;
            jellyEnemyLife = 300;

            // Turret life is 400 on easy, 300 on medium and 400 on hard.
            touretEnemyLife = 400;

            BosLevel2EnemySpeed = 0;
            BosLevel2EnemyLife = 1000;

            BosLevel4EnemySpeed = 0;
            BosLevel4EnemyLife = 2000;

            BosLevel6EnemySpeed = 4;
            BosLevel6EnemyLife = 4000;

            // Laser path speed doubles with each level: 0.5, 1, then 2 on hard.
            movingLaserSpeed = 0.5f;
        }

        if(Persistence.currentProfiles.user.optionsDifficulty == (int)DIFFICULTY_LEVEL.medium) {
            meleEnemyStormtrooperSpeed = 5.0f;
            meleEnemyStormtrooperLife = 100;
            meleEnemyStormtrooperDamage = 50;

            BosLevel10EnemySpeed = 5;
            BosLevel10EnemyLife = 12000;
            BosLevel10EnemyDamage = 50;

            meleEnemyBugSpeed = 6.0f;
            meleEnemyBugLife = 200;
            meleEnemyBugDamage = 2;

            rangeEnemyTiv_fighterLife = 150;
            rangeEnemyTiv_fighterDamage = 20;
            rangeEnemyTiv_fighterSpeed = 3.0f;

            shipEnemySpeed = 5;
            shipEnemyLife = 400;

            droitekaEnemySpeed = 5;
            droitekaEnemyLife = 300;

            jellyEnemySpeed = 4;
            jellyEnemyLife = 600;

            touretEnemyLife = 300;

            BosLevel2EnemySpeed = 1;
            BosLevel2EnemyLife = 1500;

            BosLevel4EnemySpeed = 1;
            BosLevel4EnemyLife = 3000;

            BosLevel6EnemySpeed = 5;
            BosLevel6EnemyLife = 5500;

            movingLaserSpeed = 1.0f;
        }

        if(Persistence.currentProfiles.user.optionsDifficulty == (int)DIFFICULTY_LEVEL.hard) {
            meleEnemyStormtrooperSpeed = 7.0f;
            meleEnemyStormtrooperLife = 80;
            meleEnemyStormtrooperDamage = 30;

            BosLevel10EnemySpeed = 6;
            BosLevel10EnemyLife = 16000;
            BosLevel10EnemyDamage = 100;

            meleEnemyBugSpeed = 7.0f;
            meleEnemyBugLife = 300;
            meleEnemyBugDamage = 3;

            rangeEnemyTiv_fighterLife = 200;
            rangeEnemyTiv_fighterDamage = 30;
            rangeEnemyTiv_fighterSpeed = 4.0f;

            shipEnemySpeed = 6;
            shipEnemyLife = 500;

            droitekaEnemySpeed = 6;
            droitekaEnemyLife = 400;

            jellyEnemySpeed = 6;
            jellyEnemyLife = 800;

            touretEnemyLife = 400;

            BosLevel2EnemySpeed = 2;
            BosLevel2EnemyLife = 2000;

            BosLevel4EnemySpeed = 2;
            BosLevel4EnemyLife = 4000;

            BosLevel6EnemySpeed = 6;
            BosLevel6EnemyLife = 8000;

            movingLaserSpeed = 2f;
        }
    }
}
