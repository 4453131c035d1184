/*
 * Melee enemy that chases the player and attacks through its Animator rather than on contact.
 * Within attackDistance it stops and sets attack to 1; once the Fire state has played through, it
 * damages the player and resumes the chase. Its Death only starts the StartDie animation and marks
 * it dead; the shared death handling runs later, when the Animator reaches preExplode.
 */
using UnityEngine;

public class bug_enemy : EnemyNonShooter
{
    public MoveEffect m_moveEffect = new MoveEffect();
    public HitEffect m_hitEffect = new HitEffect();
    [HideInInspector]
    public float attackDistance = 1;
    public override void Awake()
    {
        base.Awake();
        m_moveEffect.m_attachedObject = this.gameObject.transform;
        m_moveEffectList.Add(m_moveEffect);
        m_hitEffect.m_attachedObject = this.gameObject.transform;
        m_hitEffectList.Add(m_hitEffect);
        m_attackDamage = gameConfigFile.meleEnemyBugDamage;
        m_startingHealth = gameConfigFile.meleEnemyBugLife;
        m_currentHealth = gameConfigFile.meleEnemyBugLife;
        m_enemyMoveSpeed = gameConfigFile.meleEnemyBugSpeed;
        m_moveType = MOVETYPE.followPlayer;
    }

    public override void Update()
    {
        base.Update();
        if (m_isDead)
        {
            // The collider's isTrigger acts as a run-once flag: EnemyNonShooter.Death sets it
            // true, so later frames in preExplode skip this.
            if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("preExplode"))
            {
                if (m_capsuleCollider.isTrigger == false)
                {
                    base.Death();
                    m_isSinking = true;
                }
            }
            return;
        }
        m_animator.SetBool("isMoving", m_isEnemyMooving);
        // Attack values 2 and 3 block both the start of an attack here and the reset below.
        if (m_playerDistance < attackDistance && m_animator.GetInteger("attack") != 2 && m_animator.GetInteger("attack") != 3)
        {
            m_moveType = MOVETYPE.static_enemy;
            m_animator.SetInteger("attack", 1);
        }
        if (m_playerDistance < attackDistance)
        {
            if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("Fire"))
            {
                // normalizedTime above 1 means the Fire clip has played through at least once, and
                // waiting for no transition avoids acting mid-blend.
                if (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !m_animator.IsInTransition(0))
                {
                    m_animator.SetInteger("attack", 0);
                    m_moveType = MOVETYPE.followPlayer;
                    Attack();
                }
            }
        }

        if ((m_playerDistance >= attackDistance) && m_animator.GetInteger("attack") != 2 && m_animator.GetInteger("attack") != 3)
        {
            m_moveType = MOVETYPE.followPlayer;
            m_animator.SetInteger("attack", 0);
        }
    }

    public override void Death()
    {
        // Skipping base.Death delays the kill count, the coins and destruction until Update sees
        // preExplode.
        m_moveType = MOVETYPE.static_enemy;
        m_animator.SetTrigger("StartDie");
        m_isDead = true;
    }

    public override void TakeDamage(int amount, Vector3 hitPoint)
    {
        foreach (Effect m_effect in m_hitEffectList)
        {
            if (m_effect is HitEffect)
                ((HitEffect)m_effect).m_hitPoint = hitPoint;
        }
        base.TakeDamage(amount, hitPoint);
    }
    /// <summary>
    /// Empty, so a collision neither turns this enemy nor deals contact damage.
    /// </summary>
    public override void OnCollisionEnter(Collision collision)
    {
    }
}
