/*
 * Runs a level-4 boss on top of EnemyShooter: it stays static, follows a path at randomly chosen
 * speeds, faces the player and fires four particle guns while the player is close. A gun sound is
 * restarted whenever the guns' total live particle count rises. Death unlocks the level's exit
 * door and stops the guns, and each hit replays a hit particle effect at the point of impact.
 * Health and speed come from the game config in Awake, after base.Awake has run.
 */
using UnityEngine;

public class BossLevel4 : EnemyShooter
{
	[HideInInspector]
	public MoveEffect m_moveEffect = new MoveEffect();

	ParticleSystem gun1;
	ParticleSystem gun2;
	ParticleSystem gun3;
	ParticleSystem gun4;
    ParticleSystem hitEffect;
    
    PathFollower moovingPath;
    /// <summary>
    /// Speed multipliers for each path segment; one is picked at random each time a new node is
    /// reached.
    /// </summary>
    float[] validChoices = {10, 1};
    /// <summary>
    /// -1 matches no node, so a speed is chosen on the first Update.
    /// </summary>
    int previousPathNode = -1;
    public Transform endLevelDoor;
    public Transform turret;
    zoomOutCamera turrentZoomout;
    zoomOutCamera bossZoomout;

    AudioSource gunAudio;
    int particleCountForShootSound;

    public override void Awake()
    {
        base.Awake();
        m_moveEffect.m_attachedObject = gameObject.transform;
        m_moveEffectList.Add(m_moveEffect);
        //Boss life
        m_startingHealth = gameConfigFile.BosLevel4EnemyLife;
        m_currentHealth = gameConfigFile.BosLevel4EnemyLife;
        m_enemyMoveSpeed = gameConfigFile.BosLevel4EnemySpeed;
        m_moveType = MOVETYPE.static_enemy;
		
		gun1 = transform.Search("gun1").GetComponent<ParticleSystem>();
		gun2 = transform.Search("gun2").GetComponent<ParticleSystem>();
		gun3 = transform.Search("gun3").GetComponent<ParticleSystem>();
		gun4 = transform.Search("gun4").GetComponent<ParticleSystem>();
        hitEffect = transform.Search("HitParticle").GetComponent<ParticleSystem>();
        moovingPath = transform.GetComponent<PathFollower>();
        hitEffect.Stop();
        bossZoomout = transform.GetComponent<zoomOutCamera>();
        turrentZoomout = turret.GetComponent<zoomOutCamera>();
        gunAudio = transform.GetComponent<AudioSource>();
    }

    public override void Update()
    {
        base.Update();
        if (m_isDead)
        {
            // Halts the path follower on death; without it the boss would keep moving along its
            // path after dying.
            moovingPath.speed = 0;
            return;
        }

        playGunSound();


        if (previousPathNode != moovingPath.currentPoint)
        {
            previousPathNode = moovingPath.currentPoint;

            // For example, with m_enemyMoveSpeed 2 the segment speed is 3 × 10 = 30 or 3 × 1 = 3,
            // each with equal chance.
            moovingPath.speed = (m_enemyMoveSpeed + 1) * validChoices[Random.Range(0, validChoices.Length)];
        }

        gameObject.transform.LookAt(m_player.transform);

        // Within 20 units the turret's zoomOutCamera is turned off and the boss's is turned on;
        // neither is switched back when the player moves away.
        if (m_playerDistance < 20)
        {
            turrentZoomout.enabled = false;
            bossZoomout.enabled = true;
            if (gun1.isStopped)
            {
                gun1.Play();
            }
            if (gun2.isStopped)
            {
                gun2.Play();
            }
            if (gun3.isStopped)
            {
                gun3.Play();
            }
            if (gun4.isStopped)
            {
                gun4.Play();
            }
        }
        else
        {
            if (gun1.isPlaying)
            {
                gun1.Stop();
            }
            if (gun2.isPlaying)
            {
                gun2.Stop();
            }
            if (gun3.isPlaying)
            {
                gun3.Stop();
            }
            if (gun4.isPlaying)
            {
                gun4.Stop();
            }
        }
    }

    public override void Death()
    {
        // Unlocks the door before base.Death runs.
        endLevelDoor.GetComponent<Door>().isLoked = false;
        base.Death();
        gun1.Stop();
        gun2.Stop();
        gun3.Stop();
        gun4.Stop();
    }

    public override void TakeDamage(int amount, Vector3 hitPoint)
    {
        hitEffect.transform.position = hitPoint;
        // Stopping first makes the effect restart at the new hit point even if it is still
        // playing.
        hitEffect.Stop();
        hitEffect.Play();
        base.TakeDamage(amount, hitPoint);
    }

    public void playGunSound()
    {

        // Plays the shot sound only when the summed particle count rises; for example, going from
        // 12 to 15 restarts the audio and stores 15.
        if (particleCountForShootSound < gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount)
        {
            particleCountForShootSound =  (gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount);
            gunAudio.Stop();
            gunAudio.Play();
        }

        // When the count falls, for example from 15 to 9, it is stored without sound, so a rise
        // from 9 triggers the audio again.
        if(particleCountForShootSound > gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount)
        {
            particleCountForShootSound = (gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount);
        }

    }
}
