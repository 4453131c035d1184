/*
 * Wandering ranged enemy with two particle guns whose behaviour follows the player distance each
 * frame. Under 4 units it stops, faces the player and fires. From 4 to under 9 it chases and faces
 * the player with the guns off, and at 9 or more it wanders. Health and speed come from
 * gameConfigFile, hits replay a local hit particle, and gun audio restarts whenever the total live
 * particle count rises.
 */
using UnityEngine;

public class droiteka : EnemyShooter
{
    [HideInInspector]
    public MoveEffect m_moveEffect = new MoveEffect();
    ParticleSystem gun1;
    ParticleSystem gun2;
    ParticleSystem hitEffect;
    AudioSource gunAudio;
    int particleCountForShootSound;
    public override void Awake()
    {
        base.Awake();
        m_moveEffect.m_attachedObject = this.gameObject.transform;
        m_moveEffectList.Add(m_moveEffect);
        m_startingHealth = gameConfigFile.droitekaEnemyLife;
        m_currentHealth = gameConfigFile.droitekaEnemyLife;
        m_enemyMoveSpeed = gameConfigFile.droitekaEnemySpeed;
        m_moveType = MOVETYPE.random;
        gun1 = transform.Search("gun1").GetComponent<ParticleSystem>();
        gun2 = transform.Search("gun2").GetComponent<ParticleSystem>();
        hitEffect = transform.Search("HitParticle").GetComponent<ParticleSystem>();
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
        // This distance and the move types set below come after base.Update has already run Move,
        // so a change takes effect on the next frame.
        if (m_playerDistance < 4)
        {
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
        }
        else
        {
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
        }

        // Example: at 6 units the else branch above stops the guns and this sets followPlayer,
        // while at 3 units the move type stays static_enemy and the guns keep firing.
        if (m_playerDistance >= 4 && m_playerDistance < 9)
        {
            m_moveType = MOVETYPE.followPlayer;
        }
        // Below 9 units the droiteka always faces the player, including while firing.
        if (m_playerDistance >= 9)
        {
            m_moveType = MOVETYPE.random;
        }
        else
        {
            gameObject.transform.LookAt(m_player.transform);
        }

    }
    public override void Death()
    {
        base.Death();
        gun1.Stop();
        gun2.Stop();
        gunAudio.Stop();
    }

    public override void TakeDamage(int amount, Vector3 hitPoint)
    {
        hitEffect.transform.position = hitPoint;
        hitEffect.Stop();
        hitEffect.Play();
        base.TakeDamage(amount, hitPoint);
    }

    /// <summary>
    /// A rise in live particles since the last check restarts the sound, and a fall only updates
    /// the stored count.
    /// </summary>
    public void playGunSound()
    {
        if (particleCountForShootSound < (gun1.particleCount + gun2.particleCount))
        {
            particleCountForShootSound = gun1.particleCount + gun2.particleCount;
            gunAudio.Stop();
            gunAudio.Play();
            return;
        }
        if (particleCountForShootSound > (gun1.particleCount + gun2.particleCount))
        {
            particleCountForShootSound = gun1.particleCount + gun2.particleCount;
        }
    }

}
