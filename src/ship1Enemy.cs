/*
 * Runs a wandering ship that stops and fires four particle guns when the player is close, on a
 * frame-counted cycle. A timer grows by 0.1 per frame. Past 10, with the player within 9 units,
 * the ship holds still, faces the player and restarts any stopped gun; past 50 the timer resets
 * and the base picks a new move direction. Otherwise the ship returns to random movement and
 * silences its guns and audio.
 */
using UnityEngine;

public class ship1Enemy : EnemyShooter {
	[HideInInspector]
	public MoveEffect m_moveEffect = new MoveEffect ();
	ParticleSystem gun1;
	ParticleSystem gun2;
	ParticleSystem gun3;
	ParticleSystem gun4;
	ParticleSystem hitEffect;
	float mooveShootRandomTimer;
	AudioSource gunAudio;
	int particleCountForShootSound;

	public override void Awake() {		
		base.Awake ();
		
		m_moveEffect.m_attachedObject = gameObject.transform;
		m_moveEffectList.Add (m_moveEffect);
		
		m_startingHealth = gameConfigFile.shipEnemyLife;
		m_currentHealth = gameConfigFile.shipEnemyLife;
		
		m_enemyMoveSpeed = gameConfigFile.shipEnemySpeed;
		m_moveType = MOVETYPE.random;

		gun1 = transform.Search("gun1").GetComponent<ParticleSystem>();
		gun2 = transform.Search("gun2").GetComponent<ParticleSystem>();
		gun3 = transform.Search("gun3").GetComponent<ParticleSystem>();
		gun4 = transform.Search("gun4").GetComponent<ParticleSystem>();

		gunAudio = transform.GetComponent<AudioSource>();

		hitEffect = transform.Search("HitParticle").GetComponent<ParticleSystem>();
		hitEffect.Stop();
	}
	
	public override void Update() {
				
		base.Update ();
			
		if(m_isDead)
			return;

		playGunSound();

		// The timer grows even out of range, so a player arriving when it already reads 30 draws
		// fire at once.
		mooveShootRandomTimer += 0.1f;

		if (m_playerDistance < 9.0f && mooveShootRandomTimer > 10.0f) {
			m_moveType = MOVETYPE.static_enemy;

			gameObject.transform.LookAt(m_player.transform);

			if (gun1.isStopped) {
				gun1.Stop();
				// Clear drops leftover particles before Play, so each restart begins without old
				// particles.
				gun1.Clear();
				gun1.Play();
			}
			
			if (gun2.isStopped) {
				gun2.Stop();
				gun2.Clear();
				gun2.Play();
			}
			
			if (gun3.isStopped) {
				gun3.Stop();
				gun3.Clear();
				gun3.Play();
			}
			
			if (gun4.isStopped) {
				gun4.Stop();
				gun4.Clear();
				gun4.Play();
			}
			
			// After the reset the timer reads 0, under 10, so the next hundred frames fall to the
			// else branch: the ship wanders with guns stopped before it can engage again.
			if(mooveShootRandomTimer > 50.0f) {
				mooveShootRandomTimer = 0.0f;
				generateNewEnemyMoveDirection();
			}
		} else {
			gunAudio.Stop();
			m_moveType = MOVETYPE.random;
			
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
		base.Death();

		gun1.Stop();
		gun2.Stop();
		gun3.Stop();
		gun4.Stop();
		gunAudio.Stop();
    }


	public override void TakeDamage(int amount, Vector3 hitPoint) {
		hitEffect.transform.position = hitPoint;
		hitEffect.Stop ();
		hitEffect.Play ();
		base.TakeDamage (amount, hitPoint);
	}


	public void playGunSound() {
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
