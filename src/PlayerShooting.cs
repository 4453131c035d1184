/*
 * Builds the player's guns from the saved profile, then aims and fires the active one every frame.
 * Under control scheme 0, the shooting joystick sets the head direction and fires. Under scheme 1,
 * a touch held in the static touch fields is raycast onto the TouchMask layer to aim the head.
 * After a pause in firing, the head turns back toward the movement direction.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayerShooting : MonoBehaviour
{

	int shootableMask;  
	public Transform playerHead;  

	[HideInInspector] public static Touch touch;                  
	[HideInInspector] public static float waitTimeUntillHeadTurn = 0f;
	/// <summary>
	/// These fields are static so that other scripts, such as PlayerHealth, can reach the guns and
	/// touch state without a reference.
	/// </summary>
	[HideInInspector] public static List<GunBase> m_attachedGuns = new List<GunBase>();
	[HideInInspector] public static int m_activeWeaponIndex = 0;	
	[HideInInspector] public static int shootTuchId = -1;
	[HideInInspector] public static bool shootButtonPressed = false;
	[HideInInspector] public static Vector3 hitTouchPoint; 
	
	RaycastHit TouchMaskHit;
	int touchMask;
	GameObject TouchMaskTransform;
	Vector3 headLookToTouchPoint;
	float timer;
	PlayerMovement m_playerMovement;	
	virtualJoystick ShootingJoystick;

	float camRayLength = 1000f;


	public void Awake(){
		waitTimeUntillHeadTurn = 0f;
		// Statics outlive the scene, so they are reset here before guns are added again.
		m_attachedGuns.Clear ();
		m_activeWeaponIndex = 0;
		shootTuchId = -1;
		shootButtonPressed = false;

		if (Persistence.currentProfiles.user.optionsConfiguration == 0) {
					ShootingJoystick = GameObject.FindGameObjectWithTag ("ShootingJoystick").GetComponent<virtualJoystick> ();
				}
		touchMask = LayerMask.GetMask ("TouchMask");
		m_playerMovement = this.gameObject.GetComponent<PlayerMovement> ();

		// Gun types the factory returns null for are skipped, so indexes in m_attachedGuns may not
		// match the saved list.
		foreach (int gunType in Persistence.currentProfiles.user.availableGuns) {
			GunBase gun = GunFactory.createGun((GUNTYPE)gunType, this.transform);
			if(gun != null)
			{
				m_attachedGuns.Add(gun);
			}
		}
	}



	void Start ()
	{
		InGameUIController.UpdateActiveGun ();
	}
	
	void Update ()
	{
		timer += Time.deltaTime;
		for(int i = 0; i< m_attachedGuns.Count; i++)
		{
			m_attachedGuns[i].Update();
		}
		waitTimeUntillHeadTurn = waitTimeUntillHeadTurn + 0.1f;
		//shooting with joystick
		if (Persistence.currentProfiles.user.optionsConfiguration == 0) {
			if(ShootingJoystick.Horizontal() != 0 || ShootingJoystick.Vertical() != 0)
			{
				Vector3 target = new Vector3 (ShootingJoystick.Horizontal (), 0f, ShootingJoystick.Vertical ());
				playerHead.rotation = Quaternion.LookRotation (target);
				
				m_attachedGuns[m_activeWeaponIndex].Shoot();
				waitTimeUntillHeadTurn = 0;
				timer = 0f;
			}
		}

				
				//shooting by tuching
				if (Persistence.currentProfiles.user.optionsConfiguration == 1) {
			// A shootTuchId of -1 means no shooting touch is active.
			if (shootTuchId != -1) {
				Ray camRay = Camera.main.ScreenPointToRay (touch.position);
					if (Physics.Raycast (camRay, out TouchMaskHit, camRayLength, touchMask)) {
						hitTouchPoint = TouchMaskHit.point;
						Vector3 headTarget = new Vector3 (TouchMaskHit.point.x, 0f, TouchMaskHit.point.z);
						playerHead.LookAt (headTarget);
					}	
				
				m_attachedGuns[m_activeWeaponIndex].Shoot();
				waitTimeUntillHeadTurn = 0;
				timer = 0f;
			}
		}
		// waitTimeUntillHeadTurn grows by 0.1 per frame and is zeroed on every shot, so the head
		// starts turning back about 30 frames after the last shot.
		if (waitTimeUntillHeadTurn > 3) {
				playerHead.rotation = Quaternion.Lerp (playerHead.rotation, m_playerMovement.newRotation, Time.time * 0.01f);
		} 
	}
}
