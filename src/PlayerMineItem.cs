/*
 * A mine placed by the player that grows in from zero scale. Once an enemy touches its trigger, it
 * blinks and beeps, then arms its explosion child and destroys itself. The explosion damage is
 * handled by playermineeploding, which starts when this script sets its heath to zero.
 */
using UnityEngine;

public class PlayerMineItem : MonoBehaviour {
	private Transform mesh;
	private Renderer head;
	private Renderer mineBase;
	private bool mineIsActivated = false;
	private float activationTime = 0;
	private float blinkTimer = 0;
	private AudioSource activationAudio;

	void Awake () {

		mesh = transform.Search ("mesh");
		head = transform.Search ("head").GetComponent<Renderer> ();
		mineBase = mesh.GetComponent<Renderer> ();
		activationAudio = this.transform.GetComponent<AudioSource>();
		
		transform.localScale = Vector3.zero;
	}

	void FixedUpdate () {
		// The mine grows by 0.1 per physics step until its x scale passes 1.
		if (transform.localScale.x <= 1) {
						transform.localScale = new Vector3 (transform.localScale.x+0.1f, transform.localScale.y + 0.1f, transform.localScale.z + 0.1f);	
				}
		if (mineIsActivated) {
			if(!activationAudio.isPlaying) {
				activationAudio.Play();
			}
					activationTime = activationTime + 0.1f;
					blinkTimer = blinkTimer + 0.1f;
					// blinkTimer cycles from 0 to 3 in steps of 0.1, so the head is red below 2
					// and white between 2 and 3, about 30 steps per blink cycle.
					if (blinkTimer < 2) {
							head.material.color = Color.red;
					}
					if (blinkTimer > 2 && blinkTimer < 3) {
							head.material.color = Color.white;
					}
					if (blinkTimer >= 3)
							blinkTimer = 0;
				
					// activationTime also gains 0.1 per step, so the mine arms after about 50
					// physics steps; it is destroyed one second later, which leaves time for the
					// child explosion to start.
					if (5 < activationTime) {
			            activationAudio.Stop();
						mineIsActivated = false;						
						activationTime = 0;
						//make explosion harmfull
						transform.GetComponentInChildren<playermineeploding>().heath = 0;
						Destroy(this.gameObject,1);
					}
			}
	}

	
	void OnTriggerEnter(Collider col)	{
		if(col.gameObject.GetComponent<EnemyBase>() != null && !mineIsActivated){
			mineIsActivated = true;

		}
	}
}
