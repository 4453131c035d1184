/*
 * Melee enemy layer that adds a collider, an animator and an attack timer to EnemyBase. Update
 * calls Death once health reaches zero and, when a subclass sets m_isSinking, lowers the body.
 * Contact with anything carrying PlayerHealth deals m_attackDamage if more than m_AttackRate
 * seconds have passed since the last attack.
 */
using UnityEngine;

public class EnemyNonShooter : EnemyBase
{
    [HideInInspector]
    public CapsuleCollider m_capsuleCollider;
    [HideInInspector]
    public Animator m_animator;
    [HideInInspector]
    public bool m_isSinking;
    float m_timer;

    public override void Awake()
    {
        base.Awake();
        // The Animator sits on the mesh found by EnemyBase.Awake, so base.Awake must run first.
        m_animator = m_mesh.GetComponent<Animator>();
        m_capsuleCollider = GetComponent<CapsuleCollider>();
    }

    public override void Update()
    {
        base.Update();
        // Seconds since the last Attack, which resets it to zero.
        m_timer += Time.deltaTime;
        if (m_isSinking)
        {
            // Sinks at 0.2 units per second.
            gameObject.transform.Translate(-Vector3.up * 0.2f * Time.deltaTime);
        }
        if (m_currentHealth <= 0 && !m_isDead)
        {
            Death();
        }
    }

    public override void Death()
    {
        base.Death();
        m_capsuleCollider.isTrigger = true;
        gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
        // The object is destroyed 7 seconds after death.
        Destroy(gameObject, 7f);
    }

    public override void TakeDamage(int amount, Vector3 hitPoint)
    {
        base.TakeDamage(amount, hitPoint);
    }

    public virtual void Attack()
    {
        m_timer = 0f;
        if (m_playerHealth.currentHealth > 0)
        {
            m_playerHealth.TakeDamage(m_attackDamage);
        }
    }

    public override void OnCollisionEnter(Collision collision)
    {
        base.OnCollisionEnter(collision);
        if (collision.transform.GetComponent<PlayerHealth>() != null)
        {
            // With m_AttackRate 0.5, a new contact 0.3 s after a hit does nothing, and staying in
            // contact never repeats the damage because only a new collision calls this.
            if (m_playerHealth.currentHealth > 0 && m_timer > m_AttackRate)
            {
                Attack();
            }
        }
    }
}
