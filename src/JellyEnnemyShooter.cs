/*
 * Wandering ranged enemy with four particle guns. Awake takes health and speed from gameConfigFile
 * and caches the guns, the hit particles and the audio. Update lets EnemyBase move it first; then,
 * when the player is close and a frame counter is high enough, it faces the player and, if a
 * raycast sees them, stands still and fires; otherwise it wanders and stops the guns. Gun audio
 * follows the live particle count rather than individual shots.
 */
using UnityEngine;

public class JellyEnnemyShooter : EnemyShooter
{
    [HideInInspector]
    public MoveEffect m_moveEffect = new MoveEffect();
    ParticleSystem gun1;
    ParticleSystem gun2;
    ParticleSystem gun3;
    ParticleSystem gun4;
    ParticleSystem hitEffect;
    /// <summary>
    /// Frame counter growing 0.1 per Update: firing needs more than 150 frames, and a new heading
    /// is forced after 700.
    /// </summary>
    float mooveShootRandomTimer;
    int shootableMask;
    Ray shootRay;
    RaycastHit m_shootHit;
    AudioSource gunAudio;
    /// <summary>
    /// Sum of live particles across the four guns at the last check.
    /// </summary>
    int particleCountForShootSound;


    public override void Awake()
    {
        base.Awake();
        // The raycast in isPlayerVisible hits only colliders on the Shootable layer.
        shootableMask = LayerMask.GetMask("Shootable");
        m_moveEffect.m_attachedObject = this.gameObject.transform;
        m_moveEffectList.Add(m_moveEffect);

        m_startingHealth = gameConfigFile.jellyEnemyLife;
        m_currentHealth = gameConfigFile.jellyEnemyLife;
        m_enemyMoveSpeed = gameConfigFile.jellyEnemySpeed;
        m_moveType = MOVETYPE.random;

        gun1 = transform.Search("gun1").GetComponent<ParticleSystem>();
        gun2 = transform.Search("gun2").GetComponent<ParticleSystem>();
        gun3 = transform.Search("gun3").GetComponent<ParticleSystem>();
        gun4 = transform.Search("gun4").GetComponent<ParticleSystem>();
        hitEffect = transform.Search("HitParticle").GetComponent<ParticleSystem>();
        // Stopped so the hit particles only play from TakeDamage.
        hitEffect.Stop();
        gunAudio = transform.GetComponent<AudioSource>();
    }

    public override void Update()
    {
        base.Update();
        if (m_isDead)
        {
            return;
        }
        playGunSound();
        m_animator.SetBool("isMoving", m_isEnemyMooving);
        mooveShootRandomTimer = mooveShootRandomTimer + 0.1f;
        // Example: with the player 5 units away, a counter of 12 takes the else branch and keeps
        // wandering, while 16 makes the jelly face the player.
        if (m_playerDistance < 6 && mooveShootRandomTimer > 15)
        {
            if (mooveShootRandomTimer > 5)
            {
                gameObject.transform.LookAt(m_player.transform);
            }

            if (isPlayerVisible())
            {
                // Firing halts movement; each gun is started only when stopped, so emission is not
                // restarted every frame.
                m_moveType = MOVETYPE.static_enemy;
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
                if (mooveShootRandomTimer > 70)
                {
                    mooveShootRandomTimer = 0;
                    // The reset sends the next frames to the else branch, so the jelly wanders
                    // again for 150 frames before it can fire.
                    generateNewEnemyMoveDirection();
                }
            }
        }
        else
        {
            // Also reached when the player is close but the counter is still 15 or less; if the
            // player is close and the counter is high but the ray misses, neither branch changes
            // the move type or the guns.
            m_moveType = MOVETYPE.random;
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
        base.Death();
        m_animator.SetBool("isMoving", false);
        gun1.Stop();
        gun2.Stop();
        gun3.Stop();
        gun4.Stop();
        gunAudio.Stop();
    }

    public override void TakeDamage(int amount, Vector3 hitPoint)
    {
        // The hit particles jump to the hit point and restart before the shared damage handling.
        hitEffect.transform.position = hitPoint;
        hitEffect.Stop();
        hitEffect.Play();
        base.TakeDamage(amount, hitPoint);
    }

    bool isPlayerVisible()
    {
        // The ray starts at y = 1 and follows the current facing for up to 100 units, so the
        // player is seen only when in front.
        shootRay.origin = new Vector3(transform.position.x, 1, transform.position.z);
        shootRay.direction = transform.forward;
        if (Physics.Raycast(shootRay, out m_shootHit, 100f, shootableMask)
        && m_shootHit.collider.tag == "Player")
        {
            return true;
        }
        return false;
    }

    public void playGunSound()
    {
        // A rise in the total is taken as a new shot and restarts the sound; for example 8 to 10
        // restarts it, while 10 to 6 only lowers the stored count.
        if (particleCountForShootSound < (gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount))
        {
            particleCountForShootSound = gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount;
            gunAudio.Stop();
            gunAudio.Play();
            return;
        }
        if (particleCountForShootSound > (gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount))
        {
            particleCountForShootSound = gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount;
        }
    }

}
