using UnityEngine;

/// <summary>
/// Dummy enemy.
/// </summary>
public class dummyEnemy : EnemyNonShooter
{
	public MoveEffect m_moveEffect = new MoveEffect();
	public HitEffect m_hitEffect = new HitEffect();

    /// <summary>
    /// Initializes a dummy enemy
    /// </summary>
    public override void Awake()
	{
        //Execute parent behaviour
		base.Awake();

        //Add all posible behaviour's values                       
		m_moveEffect.m_attachedObject = this.gameObject.transform;
		// The dummy takes a move effect, no attack, one health and zero speed, so any hit kills
		// it.
		m_moveEffectList.Add(m_moveEffect);
		m_hitEffect.m_attachedObject = this.gameObject.transform;
		m_hitEffectList.Add(m_hitEffect);
		m_AttackRate = 0f;
		m_attackDamage = 0;
		m_startingHealth = 1;
		m_currentHealth = 1;
		m_enemyMoveSpeed  = 0f;


    }


    /// <summary>
    /// Updates the dummy enemy.
    /// </summary>
    public override void Update()
	{               
        //Execute parent behaviour
        base.Update();

        /*
         * Handle death 
         */
		if (m_isDead)
		{
			return;
		}
	}


    /// <summary>
    /// Triggers the enemy's death
    /// </summary>
    public override void Death()
	{                
		// Sets m_isDead before the base Death so that the base sees the enemy as already dead.
		m_isDead = true;
		base.Death();
    }

    /// <summary>
    /// Enemy taking damage
    /// </summary>
    /// <param name="amount">Amount.</param>
    /// <param name="hitPoint">Hit point.</param>
    public override void TakeDamage(int amount, Vector3 hitPoint)
	{     
		//Set hit effect hit
		foreach (Effect effect in m_hitEffectList)
		{
			// Hit effects are given the impact point before the base applies damage, so they play
			// at the point struck.
			if (effect is HitEffect)
			{
				((HitEffect)effect).m_hitPoint = hitPoint;
			}
		}

		base.TakeDamage(amount,hitPoint);

    }


}
