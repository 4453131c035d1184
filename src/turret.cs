/*
 * Runs a fixed turret whose head sweeps back and forth until a raycast along its facing hits the
 * player. It then tracks the player and fires four particle guns while the player stays within
 * attackRange. Losing the player stops the guns, turns the head back and resumes the sweep. A
 * stored count of live gun particles restarts the gun sound whenever it grows.
 */
using UnityEngine;

public class turret : EnemyShooter {
	Transform turretHead;
	
	int shootableMask;
	Ray shootRay;
	RaycastHit m_shootHit;
	public float rotationSpeed = 100.0f;
	public float attackRange = 10.0f;

	ParticleSystem gun1;
	ParticleSystem gun2;
	ParticleSystem gun3;
	ParticleSystem gun4;
	AudioSource gunAudio;
	int particleCountForShootSound;
	int rotateDirection;

	
	public override void Awake() {
		base.Awake();
		m_moveType = MOVETYPE.static_enemy;
		turretHead = transform.Search("turretHead");
		gun1 = transform.Search("gun1").GetComponent<ParticleSystem>();
		gun2 = transform.Search("gun2").GetComponent<ParticleSystem>();
		gun3 = transform.Search("gun3").GetComponent<ParticleSystem>();
		gun4 = transform.Search("gun4").GetComponent<ParticleSystem>();
		shootableMask = LayerMask.GetMask("Shootable");
		m_startingHealth = gameConfigFile.touretEnemyLife;
		m_currentHealth = gameConfigFile.touretEnemyLife;
		gunAudio = transform.GetComponent<AudioSource>();
	}

	public override void Update() {
		base.Update();

		if (m_isDead) {
			return;
		}

		playGunSound();

		// Resetting the turret's own rotation each frame keeps all turning on the head.
		transform.localRotation = Quaternion.identity;

		if (m_playerDistance < attackRange && isPlayerVisible()) {

			turretHead.transform.LookAt(m_player.transform);

			if (gun1.isStopped) {
				gun1.Play();
			}

			if (gun2.isStopped) {
				gun2.Play();
			}

			if (gun3.isStopped) {
				gun3.Play();
			}

			if (gun4.isStopped) {
				gun4.Play();
			}
		} else {
			if (gun1.isPlaying) {
				// Runs only on the first frame after losing the player, while gun1 still plays:
				// the head snaps to 180 degrees and the sweep restarts downward.
				turretHead.localRotation = Quaternion.Euler(0, 180, 0);
				rotateDirection = 0;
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
			// From 180 the head turns negative until its yaw reaches 120, then positive until 240,
			// then negative again, sweeping between 120 and 240.
			if (turretHead.localEulerAngles.y > 120.0f && rotateDirection == 0) {
				turretHead.RotateAround(turretHead.position, turretHead.up, -rotationSpeed * Time.deltaTime);
			} else if (turretHead.localEulerAngles.y < 240.0f) {
				rotateDirection = 1;
				turretHead.RotateAround(turretHead.position, turretHead.up, rotationSpeed * Time.deltaTime);
			} else {
				rotateDirection = 0;
			}
		}
	}
	
	public override void Death() {
		m_isDead = true;
		gun1.Stop();
		gun2.Stop();
		gun3.Stop();
		gun4.Stop();
		gunAudio.Stop();
        base.Death();
	}


	public override void TakeDamage(int amount, Vector3 hitPoint) {
		base.TakeDamage (amount, hitPoint);
	}

	bool isPlayerVisible() {
		shootRay.origin = new Vector3(turretHead.position.x, 1.0f, turretHead.position.z);
		shootRay.direction = turretHead.forward;
		
		// The ray starts at the head's x and z at a fixed height of 1 and points along the head's
		// forward. While sweeping, the turret spots the player only when the head faces them, and
		// the first Shootable hit within 100 units must be tagged Player.
		if (Physics.Raycast(shootRay, out m_shootHit, 100.0f, shootableMask)) {
			if (m_shootHit.collider.tag == "Player") {
				return true;
			}
		}

		return false;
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
