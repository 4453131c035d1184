/*
 * Damages the Player-tagged object by damage when it enters this trigger or collider. While it
 * stays, it then takes damageInsideColider at intervals, as long as that value is nonzero and its
 * health is above zero.
 */
using UnityEngine;

public class PlayerHitColider : MonoBehaviour {
    public int damage;
    public int damageInsideColider;
    bool playerinRange;
    float damageInsideColiderTimout;
    private PlayerHealth l_PlayerHealth;
    void Awake() {
        l_PlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
    }
    
    void OnTriggerEnter (Collider col) {
        if(col.gameObject.tag == "Player") {
            l_PlayerHealth.TakeDamage(damage);
            playerinRange = true;
        }
    }

    void OnCollisionEnter(Collision col) {
        if(col.gameObject.tag == "Player") {
            l_PlayerHealth.TakeDamage(damage);
            playerinRange = true;
        }
    }

    void OnTriggerExit (Collider col) {
        if(col.gameObject.tag == "Player")
            playerinRange = false;
    }

    void OnCollisionExit(Collision col) {
        if(col.gameObject.tag == "Player")
            playerinRange = false;
    }

    void Update() {
        // Growing 0.005 per frame, the timer passes 1 about every 200 frames. It also runs while
        // the player is away, so a repeat hit can follow entry at once.
        damageInsideColiderTimout += 0.005f;

        if(playerinRange && damageInsideColider != 0 && damageInsideColiderTimout > 1.0f) {
            damageInsideColiderTimout = 0.0f;

            if(l_PlayerHealth.currentHealth > 0) {
                l_PlayerHealth.TakeDamage(damageInsideColider);
            }
        }
    }
}
