/*
 * Ranged enemy layer over EnemyBase. Update drives an attached GunBase if one is set, sinks the
 * body after death and calls Death once health reaches zero. Death plays the Animator's Die
 * trigger, turns the collider into a trigger, makes the Rigidbody kinematic and destroys the
 * object after 3 seconds.
 */
using UnityEngine;

public class EnemyShooter : EnemyBase
{
    public GunBase m_attachedGun;
    [HideInInspector]
    public CapsuleCollider m_capsuleCollider;
    [HideInInspector]
    public Animator m_animator;
    [HideInInspector]
    public float effectsDisplayTime = 0.2f;

    bool m_isSinking;

    public override void Awake()
    {
        base.Awake();
        m_capsuleCollider = GetComponent<CapsuleCollider>();
    }

    public void Start()
    {
        // Fetched in Start, which Unity runs before the first Update that reads it.
        m_animator = m_mesh.GetComponent<Animator>();
    }

    public override void Update()
    {
        base.Update();
        if (m_attachedGun != null)
        {
            m_attachedGun.Update();
        }
        if (m_isSinking)
        {
            gameObject.transform.Translate(-Vector3.up * 0.2f * Time.deltaTime);
        }
        if (m_currentHealth <= 0 && !m_isDead)
        {
            Death();
        }
    }

    public override void Death()
    {
        m_isDead = true;

        base.Death();
        if (null != m_capsuleCollider)
        {
            m_capsuleCollider.isTrigger = true;
        }


        m_animator.SetTrigger("Die");
        Rigidbody rigidBody = gameObject.transform.GetComponent<Rigidbody>();
        if (null != rigidBody)
        {
            rigidBody.isKinematic = true;
        }
        m_isSinking = true;
        // At 0.2 units per second of sinking, the body goes about 0.6 units down before removal.
        Destroy(gameObject, 3f);
    }

    public override void TakeDamage(int amount, Vector3 hitPoint)
    {
        base.TakeDamage(amount, hitPoint);
    }

}
