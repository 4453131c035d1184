/*
 * Runs a level-8 boss on top of EnemyShooter with fixed values set in Awake: 1 health, speed 1,
 * and a static move type. It turns to face the player every frame and fires four particle guns
 * while the player is within 25 units, stopping them beyond that range. A shot sound restarts
 * whenever the guns' total particle count rises. On death it halts its path follower and skips
 * everything else.
 */
using UnityEngine;

public class BossLevel8 : EnemyShooter
{
	[HideInInspector]
	public MoveEffect m_moveEffect = new MoveEffect();

	ParticleSystem gun1;
	ParticleSystem gun2;
	ParticleSystem gun3;
    ParticleSystem gun4;
    ParticleSystem hitEffect;

    PathFollower moovingPath;

    AudioSource gunAudio;
    int particleCountForShootSound;

    public override void Awake()
    {
        base.Awake();
        m_moveEffect.m_attachedObject = gameObject.transform;
        m_moveEffectList.Add(m_moveEffect);
        //Boss life
        m_startingHealth = 1;
        m_currentHealth = 1;
        m_enemyMoveSpeed = 1;
        m_moveType = MOVETYPE.static_enemy;
		
		gun1 = transform.Search("gun1").GetComponent<ParticleSystem>();
		gun2 = transform.Search("gun2").GetComponent<ParticleSystem>();
		gun3 = transform.Search("gun3").GetComponent<ParticleSystem>();
		gun4 = transform.Search("gun4").GetComponent<ParticleSystem>();
        hitEffect = transform.Search("HitParticle").GetComponent<ParticleSystem>();
        moovingPath = transform.GetComponent<PathFollower>();
        // Enlarges the inherited death explosion to a start size of 3.
        m_die_explosion.startSize = 3;
        hitEffect.Stop();
        gunAudio = transform.GetComponent<AudioSource>();
    }

    public override void Update()
    {
        base.Update();
        if (m_isDead)
        {
            // Zeroing the path speed keeps the dead boss from sliding along its path; the return
            // also skips the gun logic.
            moovingPath.speed = 0;
            return;
        }

        playGunSound();

        // Faces the player before the range check, so the boss turns at any distance.
        gameObject.transform.LookAt(m_player.transform);

        // Each gun is only started if stopped and only stopped if playing, so repeated frames in
        // the same band do not restart their emission.
        if (m_playerDistance < 25)
        {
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

    public void playGunSound()
    {

        // A rise in the summed particle count of the four guns restarts the shot sound, for
        // example from 8 to 14.
        if (particleCountForShootSound < gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount)
        {
            particleCountForShootSound = (gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount);
            gunAudio.Stop();
            gunAudio.Play();
        }

        // A fall, for example from 14 to 6, is recorded without sound, so the next rise from 6
        // plays it again.
        if (particleCountForShootSound > gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount)
        {
            particleCountForShootSound = (gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount);
        }

    }
}
