/*
 * Deals damage, 20 by default, to the Player-tagged object when this object's particles hit it.
 */
using UnityEngine;

public class PlayerParticleSystemColided : MonoBehaviour {
    public int damage = 20;

    void OnParticleCollision(GameObject col) {
        if(col.tag == "Player") {
            col.GetComponent<PlayerHealth> ().TakeDamage(damage);
        }
    }
}
