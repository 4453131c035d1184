/*
 * Runs a fighter armed with a LaserGun instead of particle guns. It wanders, and within 4 units of
 * the player it holds still, faces the player and calls Shoot every frame. Awake passes the fire
 * rate and the configured damage to the gun, and registers move and forcefield effects in the base
 * lists.
 */
using UnityEngine;

public class tiv_fighter : EnemyShooter {

	public MoveEffect m_moveEffect = new MoveEffect ();
	public ForcefieldEffect m_forcefield = new ForcefieldEffect ();

	public override void Awake() {		


		base.Awake ();
		
		m_moveEffect.m_attachedObject = gameObject.transform;
		m_moveEffectList.Add (m_moveEffect);
		
		m_forcefield.m_attachedObject = gameObject.transform;
		m_forcefield.PlayEffect (false);
		m_forcefield.m_forcefieldSize = new Vector3 (0.02f, 0.02f, 0.02f);
		m_hitEffectList.Add (m_forcefield);

		m_attachedGun = new LaserGun (gameObject.transform);
		
		m_AttackRate = 0.7f;
		m_attachedGun.m_AttackRate = m_AttackRate;
		
		m_attackDamage = gameConfigFile.rangeEnemyTiv_fighterDamage;
		m_attachedGun.m_AttackDamage = m_attackDamage;
		
		m_startingHealth = gameConfigFile.rangeEnemyTiv_fighterLife;
		m_currentHealth = gameConfigFile.rangeEnemyTiv_fighterLife;
		
		m_enemyMoveSpeed = gameConfigFile.rangeEnemyTiv_fighterSpeed;
	}
	
	public override void Update() {
		
		base.Update ();
			
		if(m_isDead)
			return;
		
		// The null check keeps a fighter without a gun wandering instead of stopping.
		if (m_playerDistance < 4.0f && m_attachedGun != null) {
			m_moveType = MOVETYPE.static_enemy;
			gameObject.transform.LookAt (m_player.transform);
			m_attachedGun.Shoot ();
		} else {
			m_moveType = MOVETYPE.random;
		}
	}
	
	public override void Death() {		
		base.Death();
	}
	
	public override void TakeDamage(int amount, Vector3 hitPoint) {

		base.TakeDamage (amount, hitPoint);
	}
}
