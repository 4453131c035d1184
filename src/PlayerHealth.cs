/*
 * Tracks the player's health, drives the damage flash and the death sequence, and opens the death
 * menu. TakeDamage lowers health and sets a one-frame damaged flag, which Update turns into a red
 * overlay and hurt sound before clearing it. When health reaches zero, Death disables movement,
 * shooting, the collider and physics, and plays the explosion and the die animations. Update then
 * starts displayGameMenu, which shows DieMenu after two seconds and pauses time. Respawn reverses
 * Death's disabling but does not change currentHealth.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerHealth : MonoBehaviour
{
	public int startingHealth = 100;    
	
	[HideInInspector]
		public int currentHealth;   
	
	private Slider healthSlider;    
	private Image damageImage;
	private Image damageImageOil;
	
	private ParticleSystem m_die_explosion;
	
	[HideInInspector]  public  float flashSpeed = 1f;                   
	
	private PlayerMovement playerMovement;

	private PlayerShooting playerShooting;
	public	bool isDead;                
	private bool damaged;   
	private AudioSource playerDamageAudio;  
	public float invincibleTimer;
	public bool DieCoroutineStarted;
	
	void Awake ()
	{
		healthSlider = GameObject.FindGameObjectWithTag("HealtImage").GetComponent<Slider>();	
		damageImage = GameObject.FindGameObjectWithTag("DamageImage").GetComponent<Image>();
		damageImageOil = damageImage.transform.Search("Oil").GetComponent<Image>();
		damageImageOil.gameObject.SetActive(false);
		
		playerMovement = GetComponent<PlayerMovement>();
		playerShooting = GetComponentInChildren<PlayerShooting>();
		
		// A die_explosion prefab is made only when no child is named dieExplosion; such a child
		// is used instead.
		Transform dieExplosion = transform.Search("dieExplosion");
		if(dieExplosion == null)
		{
			GameObject explosion = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/fire/die_explosion"));
			explosion.transform.parent = this.transform;
			m_die_explosion = explosion.GetComponent<ParticleSystem>();
		}
		else
		{
			m_die_explosion = dieExplosion.GetComponent<ParticleSystem>();
		}
		
		playerDamageAudio = transform.Search("Head").GetComponent<AudioSource>();
		
		currentHealth = startingHealth;	
		
	}
	
	
	void Update ()
	{
		// Counts down once per frame, so any invincibility value lasts that many frames; the value
		// keeps going negative while nothing sets it.
		invincibleTimer--;
		
		// Only TakeDamage sets damaged, and it is cleared below every frame, so the solid flash
		// shows only on the frame of a hit and then fades.
		if(damaged)	{
			damageImage.color = new Color(1f, 0f, 0f, 0.7f);
			damageImageOil.color = Color.red;
			playerDamageAudio.Stop();
			playerDamageAudio.Play();
			damageImageOil.gameObject.SetActive(true);
		}
		else
		{
			// Each frame the overlay lerps toward clear, and the oil layer fades at a fifth of
			// that speed; with flashSpeed 1 at 60 fps the overlay moves 1/60 of the remaining way
			// per frame and the oil 1/300.
			damageImage.color = Color.Lerp (damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
			damageImageOil.color = Color.Lerp (damageImageOil.color, Color.clear, flashSpeed/5 * Time.deltaTime);
		}
		damaged = false;
		
		// The coroutine sets DieCoroutineStarted first thing, which keeps later frames from
		// starting it again while its two-second wait runs.
		if (isDead == true && !DieCoroutineStarted) {
					StartCoroutine (displayGameMenu());
				}
		
	}
	
	
	//wait for game over animation to finish and then display Game Over Menu
	public IEnumerator displayGameMenu(){
		DieCoroutineStarted = true;
		yield return new WaitForSeconds(2f);
		
		Transform pauseMenu = GameObject.FindGameObjectWithTag("InGameMenu").transform;
		Transform DieMenu = pauseMenu.Search("DieMenu");
		InGameMenu DieMenuInGameMenu = DieMenu.GetComponent<InGameMenu> ();
		DieMenu.gameObject.SetActive (true);
		DieMenuInGameMenu.openMenu = true;
		// WaitForSeconds above uses scaled time, so the wait must finish before timeScale is set
		// to 0 here.
		Time.timeScale = 0f;
	}
	
	
	
	public void TakeDamage (int amount)
	{
		//invincible checkPoint for falling
		if (transform.position.y < -2) {
					// Below y -2 the player is falling, and any invincibility is cancelled so the
					// hit always lands.
					invincibleTimer = 0;	
				}

		// While invincible the hit is ignored, but the slider is still refreshed.
		if (invincibleTimer > 0) {
					healthSlider.value = currentHealth;
					return;
				}
		damaged = true;
		currentHealth -= amount;		
		healthSlider.value = currentHealth;		
		
		
		// The !isDead check keeps Death from running twice when more hits arrive after health is
		// gone; for example, 100 health taking 60 and then 60 ends at -20 and dies once.
		if(currentHealth <= 0 && !isDead){
			Death ();
		}
	}
	
	
	void Death ()
	{

		Camera.main.GetComponent<CameraFollow>().StartShake(.05f, .002f);

		isDead = true;		
		m_die_explosion.Stop ();
		m_die_explosion.Play ();

		// The gun list and active index are statics on PlayerShooting, so the active gun is
		// reached through the class and not through the playerShooting field.
		PlayerShooting.m_attachedGuns[PlayerShooting.m_activeWeaponIndex].DeactivateGun ();

		gameObject.transform.GetComponent<CapsuleCollider>().enabled = false;

		PlayerShooting.m_attachedGuns[PlayerShooting.m_activeWeaponIndex].gunShootAudio.Stop ();
		PlayerShooting.m_attachedGuns[PlayerShooting.m_activeWeaponIndex].DisableEffects();
		playerMovement.playerMoveAudio.Stop ();
		gameObject.transform.Search ("roboteka_head").GetComponent<Animator> ().SetTrigger ("Die");		
		gameObject.transform.Search ("roboteka_body").GetComponent<Animator> ().SetTrigger ("Die");					
		playerMovement.playerRigidbody.isKinematic = true; 
		transform.Search ("Quad").gameObject.SetActive(false);
		playerMovement.enabled = false;
		playerShooting.enabled = false;
	}


	/// <summary>
	/// Undoes Death's disabling of the gun, collider, physics and components; the die menu,
	/// animators, the Quad object and DieCoroutineStarted are not changed here.
	/// </summary>
	public void Respawn ()
	{
		isDead = false;
		healthSlider.value = currentHealth;
		PlayerShooting.m_attachedGuns[PlayerShooting.m_activeWeaponIndex].ActivateGun();

		gameObject.transform.GetComponent<CapsuleCollider>().enabled = true;
		playerMovement.playerRigidbody.isKinematic = false; 
		playerMovement.enabled = true;
		playerShooting.enabled = true;
	}
}
