/*
 * Melee enemy configured from gameConfigFile that registers a move effect and a hit effect with
 * EnemyBase and animates walking from m_isEnemyMooving. Death starts the Die animation and sinking
 * before the shared death handling. TakeDamage copies the hit point into each HitEffect so the
 * particles appear where it was struck.
 */
using UnityEngine;

public class Stormtrooper : EnemyNonShooter
{
    public MoveEffect m_moveEffect = new MoveEffect();
    public HitEffect m_hitEffect = new HitEffect();

    public override void Awake()
    {
        base.Awake();
        m_moveEffect.m_attachedObject = this.gameObject.transform;
        m_moveEffectList.Add(m_moveEffect);
        m_hitEffect.m_attachedObject = this.gameObject.transform;
        m_hitEffectList.Add(m_hitEffect);
        // Half a second between contact attacks.
        m_AttackRate = 0.5f;
        m_attackDamage = gameConfigFile.meleEnemyStormtrooperDamage;
        m_startingHealth = gameConfigFile.meleEnemyStormtrooperLife;
        m_currentHealth = gameConfigFile.meleEnemyStormtrooperLife;
        m_enemyMoveSpeed = gameConfigFile.meleEnemyStormtrooperSpeed;
    }

    public override void Update()
    {
        base.Update();
        if (m_isDead)
        {
            return;
        }
        m_animator.SetBool("isMoving", m_isEnemyMooving);
    }

    public override void Death()
    {
        m_isDead = true;
        m_isSinking = true;
        m_animator.SetTrigger("Die");
        base.Death();
    }

    public override void TakeDamage(int amount, Vector3 hitPoint)
    {
        // Must happen before base.TakeDamage, which plays the hit effects.
        foreach (Effect m_effect in m_hitEffectList)
        {
            if (m_effect is HitEffect)
                ((HitEffect)m_effect).m_hitPoint = hitPoint;
        }
        base.TakeDamage(amount, hitPoint);
    }
}
