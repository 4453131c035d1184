/*
 * Moves and turns the player from the on-screen movement joystick each physics step, sets the walk
 * animation and engine sound, and manages speed. Speed is 8 normally, 6 while touching a
 * non-player rigidbody that is neither a coin nor an enemy, and 20 while boostTimer is positive,
 * with the wheels tinted red. newRotation keeps the last movement direction, and PlayerShooting
 * turns the head back toward it when the player is not aiming.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	int speed = 8;
	public Transform playerBody;
	Vector3 movement;
	public Animator playerBodyAnim, playerHeadAnim;
	[HideInInspector]	public Rigidbody playerRigidbody;
	public Quaternion newRotation;
	virtualJoystick MoovingJoystick;
	[HideInInspector] public AudioSource playerMoveAudio;
	public float boostTimer;
	private Renderer wheel1;
	private Renderer wheel2;
	void Start () {
		playerHeadAnim = gameObject.transform.Search ("roboteka_head").GetComponent<Animator> ();
		playerBodyAnim = gameObject.transform.Search ("roboteka_body").GetComponent<Animator> ();
		wheel1 = transform.Search ("Cylinder001").GetComponent<Renderer> ();
		wheel2 = transform.Search ("Cylinder002").GetComponent<Renderer> ();
		playerRigidbody = GetComponent <Rigidbody> ();
		newRotation = Quaternion.Euler (0f, 55, 0f);
		MoovingJoystick = GameObject.FindGameObjectWithTag ("MoovingJoystick").GetComponent<virtualJoystick> ();
		playerMoveAudio = transform.GetComponent<AudioSource>();
	}

	void FixedUpdate() {
		// boostSpeed runs first, so the speed it sets applies to this step's Move.
		boostSpeed ();
		float xMovement = MoovingJoystick.Horizontal ();
		float yMovement = MoovingJoystick.Vertical ();
		Move (xMovement, yMovement);
		Turning ();
		Animating (xMovement, yMovement);
	}

	void Move (float xMovement, float yMovement){
		movement.Set (xMovement, 0f, yMovement);

	    // Velocity is set only at or above ground height; once the player drops below zero,
	    // joystick input no longer changes velocity and physics takes over.
	    if (transform.position.y >= 0) {
				transform.position = new Vector3 (transform.position.x, 0f, transform.position.z);
			
				playerRigidbody.velocity = new Vector3 (movement.x * speed, 0f, movement.z * speed);
		    }
	}

	void Turning () {
		// A zero movement keeps the previous newRotation, so the player keeps facing the last
		// direction moved.
		if (movement != Vector3.zero) {
			newRotation = Quaternion.LookRotation (movement);
			playerRigidbody.MoveRotation (newRotation);
			if(!playerMoveAudio.isPlaying) {
					playerMoveAudio.Play();
				}
		} else {
			playerMoveAudio.Stop();
		}
		
	}

	void Animating (float xMovement, float yMovement) {
		if (null == playerHeadAnim || null == playerBodyAnim) {
			Debug.Log ("ERROR playerHeadAnim or playerBodyAnim is null");
			return;
		}

		bool isWalking = (xMovement != 0f || yMovement != 0f);
		playerHeadAnim.SetBool ("IsWalking", isWalking);
		playerBodyAnim.SetBool ("IsWalking", isWalking);
	}

	virtual public void OnCollisionEnter(Collision collision){
		// Touching another pushable body slows the player. Leaving any such body restores 8, even
		// if another one is still touching.
		if (collision.gameObject.tag != "Player" && collision.gameObject.GetComponent<Rigidbody>() != null && collision.gameObject.GetComponent<Coin>() == null && collision.gameObject.GetComponent<EnemyBase>() == null) {
			speed = 6;
		}
	}
	
	virtual public void OnCollisionExit(Collision collision){
		if (collision.gameObject.tag != "Player" && collision.gameObject.GetComponent<Rigidbody>() != null && collision.gameObject.GetComponent<Coin>() == null && collision.gameObject.GetComponent<EnemyBase>() == null) {
			speed = 8;
		}
	}

	 /// <summary>
	 /// boostTimer drops by 0.1 per physics step, so a value of 5 gives 50 steps of boost.
	 /// </summary>
	 void boostSpeed(){
		if (boostTimer > 0) {
				boostTimer = boostTimer - 0.1f;
				speed = 20;
			 if( wheel1.materials[0] != null) {
					wheel1.materials[0].color = Color.red;
					wheel2.materials[0].color = Color.red;
				}
			if( wheel1.materials[1] != null) {
				wheel1.materials[1].color = Color.red;
				wheel2.materials[1].color = Color.red;
			}
			} else  {
				// Only a boosted speed is reset, so a speed of 6 from a collision is kept.
				if (speed == 20) speed = 8;
			if( wheel1.materials[0] != null) {
				wheel1.materials[0].color = Color.gray;
				wheel2.materials[0].color = Color.gray;
			}
			if( wheel1.materials[1] != null) {
				wheel1.materials[1].color = Color.gray;
				wheel2.materials[1].color = Color.gray;
			}
			}
	}
}
