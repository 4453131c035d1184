/*
 * Plays both pulse wave particle systems as soon as it is created and destroys itself three
 * seconds later.
 */
using UnityEngine;

public class PlayerPulseItem : MonoBehaviour {
	private ParticleSystem wave1;
	private ParticleSystem wave2;


	void Awake () {
		wave1 = transform.Search ("wave1").GetComponent<ParticleSystem> ();
		wave2 = transform.Search ("wave2").GetComponent<ParticleSystem> ();
		wave1.Play ();
		wave2.Play ();
		Destroy(this.gameObject, 3);
	}
}
