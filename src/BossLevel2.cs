/*
 * Drives a boss that moves along a PathFollower path, turns to face the player each frame and
 * fires its particle guns while the player is within 15 units. The third and fourth guns join as
 * health falls, and the path speed rises with them. Awake finds the child objects by name and
 * reads health and speed from gameConfigFile. Update, Death and TakeDamage each run their own
 * steps around the EnemyShooter base call. A stored count of live gun particles restarts the gun
 * sound whenever that count grows.
 */
using UnityEngine;

public class BossLevel2 : EnemyShooter {

	[HideInInspector]
	public MoveEffect m_moveEffect = new MoveEffect ();
	ParticleSystem gun1;
	ParticleSystem gun2;
	ParticleSystem gun3;
	ParticleSystem gun4;
	ParticleSystem hitEffect;
	ParticleSystem FireLaser;
	PathFollower moovingPath;
	AudioSource gunAudio;
	int particleCountForShootSound;

	public override void Awake() {
		base.Awake ();
		
		m_moveEffect.m_attachedObject = gameObject.transform;
		m_moveEffectList.Add (m_moveEffect);
		
		m_startingHealth = gameConfigFile.BosLevel2EnemyLife;
		m_currentHealth = gameConfigFile.BosLevel2EnemyLife;
		
		m_enemyMoveSpeed = gameConfigFile.BosLevel2EnemySpeed;
		m_moveType = MOVETYPE.static_enemy;

		// Search returns null when no descendant has the name, so each named child must exist or
		// GetComponent throws here.
		gun1 = transform.Search("gun1").GetComponent<ParticleSystem>();
		gun2 = transform.Search("gun2").GetComponent<ParticleSystem>();
		gun3 = transform.Search("gun3").GetComponent<ParticleSystem>();
		gun4 = transform.Search("gun4").GetComponent<ParticleSystem>();
		FireLaser = transform.Search("FireLaser").GetComponent<ParticleSystem>();
		

		hitEffect = transform.Search("HitParticle").GetComponent<ParticleSystem>();	
		
		moovingPath = transform.GetComponent<PathFollower> ();
		m_die_explosion.startSize = 3f;
		
		// Stopped at spawn so the hit particles play only when TakeDamage restarts them at a hit
		// point.
		hitEffect.Stop ();

		gunAudio = transform.GetComponent<AudioSource>();
	}
	
	public override void Update() {
				
		base.Update ();
			
		if(m_isDead) {
			moovingPath.speed = 0;
			return;
		}
		
		playGunSound();
		
		
		gameObject.transform.LookAt (m_player.transform);
		
		if (m_playerDistance < 15.0f) {
			if (gun1.isStopped) {
				gun1.Play();
			}
			
			if (gun2.isStopped) {
				gun2.Play();
			}
			
			// Speed is set only on the frame a gun starts, e.g. at health 900 gun3 gives base+1;
			// if gun4 also restarts that frame, its later assignment of base+2 wins.
			if (gun3.isStopped && m_currentHealth < 1000) {
				gun3.Play();
				moovingPath.speed = m_enemyMoveSpeed + 1;
			}
			
			if (gun4.isStopped && m_currentHealth < 500) {
				gun4.Play();
				moovingPath.speed = m_enemyMoveSpeed + 2;
			}
		} else {
			if (gun1.isPlaying) {
				gun1.Stop();
			}
			
			if (gun2.isPlaying) {
				gun2.Stop();
			}
			
			if (gun3.isPlaying) {
				gun3.Stop();
			}
			
			if (gun4.isPlaying) {
				gun4.Stop();
			}
		}
	}
	
	public override void Death() {

		moovingPath.speed = 0;
		FireLaser.Stop ();
		base.Death();

		gun1.Stop();
		gun2.Stop();
		gun3.Stop();
		gun4.Stop();
	}
	
	public override void TakeDamage(int amount, Vector3 hitPoint) {
		hitEffect.transform.position = hitPoint;
		hitEffect.Stop ();
		hitEffect.Play ();
		base.TakeDamage (amount, hitPoint);
	}
	public void playGunSound() {
		// E.g. with 3 stored and 5 live particles now, the sound restarts and 5 is stored; a later
		// drop to 4 stores 4 silently.
		if (particleCountForShootSound < gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount) {
			particleCountForShootSound = gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount;
			gunAudio.Stop();
			gunAudio.Play();
		}
		
		if (particleCountForShootSound > gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount) {
			particleCountForShootSound = gun1.particleCount + gun2.particleCount + gun3.particleCount + gun4.particleCount;
		}
		
	}
}
