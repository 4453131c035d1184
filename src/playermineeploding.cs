/*
 * The explosion part of a mine. Once heath falls to zero, it plays the explosion, grows its damage
 * sphere by one unit per physics step until the radius passes 4, and destroys itself after a
 * second.
 */
using UnityEngine;

public class playermineeploding : MonoBehaviour {
	private Transform mesh;
	private ParticleSystem explosion;
	public float heath = 10;
	private SphereCollider damageAreaCollider;

	void Awake(){
		mesh = transform.Search ("mesh");
		explosion = transform.Search ("explosion").GetComponent<ParticleSystem> ();
		damageAreaCollider = transform.GetComponent<SphereCollider>();
	}

	void FixedUpdate () {
		if (heath <= 0 && damageAreaCollider.radius <= 4) {
		
	    	if(!explosion.isPlaying){
				explosion.Stop ();
				explosion.Play ();		
			}			
			
			damageAreaCollider.radius = damageAreaCollider.radius +1;
			Destroy(mesh.gameObject ,0.1f);
			Destroy(this.gameObject,1);
		} 
	}


	void OnTriggerEnter(Collider col)	{
  		Rigidbody rigidBody = col.GetComponent<Rigidbody> ();
		if (rigidBody != null && heath <= 0) {
			EnemyBase enemyHealth = col.GetComponent<EnemyBase> ();
			if (null != enemyHealth) {
				// The push and the damage both shrink as the sphere grows; damage is
				// 100/(radius+1), so radius 1 gives 50 and radius 4 gives 20.
				rigidBody.AddForceAtPosition (((rigidBody.position - transform.position)*60000)/damageAreaCollider.radius, transform.position);
				enemyHealth.TakeDamage ((int)(100 / (damageAreaCollider.radius + 1)), col.transform.position);
						}
				}
	}
	
	public void TakeDamage(float damage, Vector3 point) {
		heath = heath - damage;
	}
}
