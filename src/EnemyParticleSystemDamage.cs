/*
 * When this object's particles hit something that has an EnemyBase, that enemy takes damage with
 * Vector3.zero as the hit point.
 */
using UnityEngine;

public class EnemyParticleSystemDamage : MonoBehaviour {

	public int damage = 20;
	
	void OnParticleCollision(GameObject col) 
	{
		if (col.GetComponent<EnemyBase> () != null) 
		{
			col.GetComponent<EnemyBase>().TakeDamage(damage, Vector3.zero);
		}	
	}
}
