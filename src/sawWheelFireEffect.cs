/*
 * Sets a saw wheel on fire when a rigidbody on layer 9 touches it while the parent's PathFollower
 * has stopAtPoint -1. It then plays the fire effect, sets stopAtPoint to 1, stops the rotation and
 * swaps the parent's audio for the child's. Because stopAtPoint no longer equals -1 afterwards,
 * this happens only once.
 */
using UnityEngine;

public class sawWheelFireEffect : MonoBehaviour {

    ParticleSystem fireEffect;
    PathFollower scriptPathFollower;
    rotateObj rotateObjScript;
    void Awake()
    {
        fireEffect = transform.parent.Search("fireEffect").GetComponent<ParticleSystem>();
        scriptPathFollower = transform.parent.GetComponent<PathFollower>();
        rotateObjScript = transform.GetComponent<rotateObj>();
    }
	
	void OnTriggerEnter(Collider col)
    {
        Rigidbody rb = col.gameObject.GetComponent<Rigidbody>();
        if (rb != null )
        {
            if (scriptPathFollower.stopAtPoint == -1 && col.gameObject.layer == 9)
            {
                fireEffect.Play();
                scriptPathFollower.stopAtPoint = 1;
                rotateObjScript.enabled = false;
                transform.GetComponentInParent<AudioSource>().Stop();
                transform.GetComponentInChildren<AudioSource>().Play();
            }
        }
    }
}
