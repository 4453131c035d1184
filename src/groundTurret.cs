/*
 * Runs a turret that hides below two doors and periodically pops up to fire. A frame-counted timer
 * waits a random delay, then holds isActive true for a fixed window. Each frame activateGun opens
 * the doors, raises the turret's parent and fires at a player in range, while deactivateGun stops
 * the guns, lowers the parent and closes the doors. The parent's local height and the doors' x
 * positions are the state both methods step.
 */
using UnityEngine;

public class groundTurret : EnemyShooter {
	Transform turretHead;

	int shootableMask;
	Ray shootRay;
	RaycastHit m_shootHit;
	public bool isActive;
	public float rotationSpeed = 100.0f;
	public float attackRange = 10.0f;

	ParticleSystem gun1;
	ParticleSystem gun2;
	ParticleSystem gun3;
	ParticleSystem gun4;
	AudioSource gunAudio;
	int particleCountForShootSound;

	Transform door1;
	Transform door2;

	float[] timeToShoot = new float[] { 5.0f, 9.0f, 3.0f, 12.0f, 10.0f };
	float startShootTimer;
	float randTimeToShoot;


	public override void Awake() {
		base.Awake();
		m_moveType = MOVETYPE.static_enemy;
		turretHead = transform.Search("turretHead");
		gun1 = transform.Search("gun1").GetComponent<ParticleSystem>();
		gun2 = transform.Search("gun2").GetComponent<ParticleSystem>();
		gun3 = transform.Search("gun3").GetComponent<ParticleSystem>();
		gun4 = transform.Search("gun4").GetComponent<ParticleSystem>();
		shootableMask = LayerMask.GetMask("Shootable");
		m_startingHealth = 50;
		m_currentHealth = 50;
		gunAudio = transform.GetComponent<AudioSource>();


		// Starts the parent at local height -1, the lowered position deactivateGun returns it to.
		transform.parent.localPosition = new Vector3(transform.parent.localPosition.x, -1.0f, transform.parent.localPosition.z);

		door1 = transform.parent.parent.Search("door1");
		door2 = transform.parent.parent.Search("door2");

		randTimeToShoot = timeToShoot[Random.Range(0, timeToShoot.Length)];
	}

	public override void Update() {
		base.Update();

		if (m_isDead) {
			return;
		}

		// The timer grows by a fixed 0.01 per frame, so times count frames: a delay of 5.0 is 500
		// frames and the active window of 2.0 is 200 frames.
		startShootTimer += 0.01f;

		if (startShootTimer > randTimeToShoot) {
			isActive = true;
		}

		// When the window ends the timer restarts and a new delay is drawn from the table, so the
		// wait can differ between cycles.
		if (startShootTimer > randTimeToShoot + 2.0f) {
			isActive = false;
			startShootTimer = 0.0f;

			randTimeToShoot = timeToShoot[Random.Range(0, timeToShoot.Length)];
		}

	


		activateGun();
		deactivateGun();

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
		base.TakeDamage(amount, hitPoint);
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

	void activateGun() {

		if (door1.localPosition.x <= 0.85f && isActive) {
			door1.localPosition = new Vector3 (door1.localPosition.x + 0.05f, door1.localPosition.y, door1.localPosition.z);
		}

		if (door2.localPosition.x >= -0.6f && isActive) {
			door2.localPosition = new Vector3 (door2.localPosition.x - 0.05f, door2.localPosition.y, door2.localPosition.z);
		}



		// The turret rises only after both doors pass their open limits; from closed positions 0.4
		// and -0.13, steps of 0.05 take about ten frames each.
		if (door1.localPosition.x <= 0.85f || door2.localPosition.x >= -0.6f) {
			return;
		}

		// Rising 0.1 per frame takes about ten frames from -1 to 0, after which the head tracks
		// and fires while the player is within attackRange.
		if (transform.parent.localPosition.y < 0.0f && isActive) {
			transform.parent.localPosition = new Vector3 (transform.parent.localPosition.x , transform.parent.localPosition.y + 0.1f, transform.parent.localPosition.z);
		}

		if (transform.parent.position.y >= 0.0f && isActive && m_playerDistance < attackRange) {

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
		}
	}

	void deactivateGun() {

		// The guns stop and the parent sinks first; the doors start closing only once it is back
		// at -1.
		if (transform.parent.localPosition.y > -1.0f && !isActive) {
            if (gun1.isPlaying)
            {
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

			transform.parent.localPosition = new Vector3 (transform.parent.localPosition.x , transform.parent.localPosition.y - 0.1f, transform.parent.localPosition.z);
		}

		if (transform.parent.localPosition.y <= -1.0f && !isActive) {

			if (door1.localPosition.x > 0.4f && !isActive) {
				door1.localPosition = new Vector3 (door1.localPosition.x - 0.05f, door1.localPosition.y, door1.localPosition.z);
			}
			
			if (door2.localPosition.x < -0.13f && !isActive) {
				door2.localPosition = new Vector3 (door2.localPosition.x + 0.05f, door2.localPosition.y, door2.localPosition.z);
			}


		}



	}

}
