/*
 * Moves the player to the teleportTo target on entry and puts the destination gate on a 300-frame
 * cooldown. The cooldown is shown by red fire that turns cyan again once the timer runs out.
 */
using UnityEngine;

public class teleportGate : MonoBehaviour {
	public Transform teleportTo;
	[HideInInspector] public float deactivateGateTimer = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		deactivateGateTimer--;
		if (deactivateGateTimer <= 0) {
			ParticleSystem fireFX = transform.GetComponentInChildren<ParticleSystem> ();
			fireFX.startColor = Color.cyan;
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player" && deactivateGateTimer <= 0)
		{
			teleportGate teleportToGate = teleportTo.GetComponentInChildren<teleportGate> ();
			ParticleSystem fireFX = teleportTo.GetComponentInChildren<ParticleSystem>();
			// The cooldown keeps the player from being sent straight back on arriving inside the
			// linked gate's trigger.
			teleportToGate.deactivateGateTimer = 300;
			fireFX.startColor = Color.red;
			col.transform.position = teleportTo.position;
			teleportTo.GetComponent<AudioSource>().Stop();
			teleportTo.GetComponent<AudioSource>().Play();
		}
	}
}
