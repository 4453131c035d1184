/*
 * Runs a level-6 boss on top of EnemyShooter that changes behaviour by distance to the player.
 * Beyond 12 units it moves randomly. From 7 to 12 units it follows and faces the player. Under 7
 * units it stands still, stops its move animation and effect, and fires six particle guns. A shot
 * sound is tied to rises in the particle count of four of those guns. Death unlocks the exit door,
 * shows "Door opened" and silences every gun and the audio.
 */
using UnityEngine;

public class BossLevel6 : EnemyShooter
{
	[HideInInspector]
	public MoveEffect m_moveEffect = new MoveEffect();
		
	ParticleSystem gun1;
	ParticleSystem gun2;
	ParticleSystem gun3;
	ParticleSystem gun4;
	ParticleSystem gun5;
	ParticleSystem gun6;
    ParticleSystem hitEffect;
    public Transform endLevelDoor;

    AudioSource gunAudio;
    int particleCountForShootSound;

    public override void Awake()
    {
        base.Awake();
        m_moveEffect.m_attachedObject = gameObject.transform;
        m_moveEffectList.Add(m_moveEffect);
        
        //Boss life
        m_startingHealth = gameConfigFile.BosLevel6EnemyLife;
        m_currentHealth = gameConfigFile.BosLevel6EnemyLife;
        m_enemyMoveSpeed = gameConfigFile.BosLevel6EnemySpeed;
		
		gun1 = transform.Search("gun1").GetComponent<ParticleSystem>();
		gun2 = transform.Search("gun2").GetComponent<ParticleSystem>();
		gun3 = transform.Search("gun3").GetComponent<ParticleSystem>();
		gun4 = transform.Search("gun4").GetComponent<ParticleSystem>();
		gun5 = transform.Search("gun5").GetComponent<ParticleSystem>();
		gun6 = transform.Search("gun6").GetComponent<ParticleSystem>();
        // Starts in random movement; Update changes the move type every frame from then on.
        m_moveType = MOVETYPE.random;
        hitEffect = transform.Search("HitParticle").GetComponent<ParticleSystem>();
        hitEffect.Stop();
        gunAudio = transform.GetComponent<AudioSource>();
    }

    public override void Update()
    {
        base.Update();
        if (m_isDead)
            return;

        playGunSound();

        if (m_playerDistance < 7)
        {
            // Set only inside the under-7 branch; the band checks below leave it alone at that
            // range because both require at least 7.
            m_moveType = MOVETYPE.static_enemy;
            m_animator.SetBool("isMoving", false);
            m_moveEffect.PlayEffect(false);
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
            if (gun5.isStopped)
            {
                gun5.Play();
            }
            if (gun6.isStopped)
            {
                gun6.Play();
            }
        }
        else
        {
            // At 7 units or more the move animation and effect are switched back on and all six
            // guns are stopped.
            m_animator.SetBool("isMoving", true);
            m_moveEffect.PlayEffect(true);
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
            if (gun5.isPlaying)
            {
                gun5.Stop();
            }
            if (gun6.isPlaying)
            {
                gun6.Stop();
            }
        }

        // With the checks above, the bands are under 7 static, 7 up to 12 follow, and 12 or more
        // random.
        if (m_playerDistance >= 7 && m_playerDistance < 12)
        {
             m_moveType = MOVETYPE.followPlayer;
        }

        if (m_playerDistance >= 12)
        {
            m_moveType = MOVETYPE.random;
        }
        else
        {
            // The boss faces the player whenever it is within 12 units, which includes the static
            // firing range.
            gameObject.transform.LookAt(m_player.transform);
        }
    }

    public override void Death()
    {
        endLevelDoor.GetComponent<Door>().isLoked = false;
        // The message is shown before base.Death runs.
        messageBox.setText("Door opened");
        base.Death();
        gun1.Stop();
        gun2.Stop();
        gun3.Stop();
        gun4.Stop();
        gun5.Stop();
        gun6.Stop();
        gunAudio.Stop();
    }

    public override void TakeDamage(int amount, Vector3 hitPoint)
    {
        hitEffect.transform.position = hitPoint;
        hitEffect.Stop();
        hitEffect.Play();
        base.TakeDamage(amount, hitPoint);
    }

    public void playGunSound()
    {

        // Sums only guns 1, 2, 3 and 6. A rise restarts the shot sound, and a fall is stored
        // silently so that the next rise plays it again.
        if (particleCountForShootSound < gun1.particleCount + gun2.particleCount + gun3.particleCount + gun6.particleCount)
        {
            particleCountForShootSound = (gun1.particleCount + gun2.particleCount + gun3.particleCount + gun6.particleCount);
            gunAudio.Stop();
            gunAudio.Play();
        }

        if (particleCountForShootSound > gun1.particleCount + gun2.particleCount + gun3.particleCount + gun6.particleCount)
        {
            particleCountForShootSound = (gun1.particleCount + gun2.particleCount + gun3.particleCount + gun6.particleCount);
        }

    }
}
