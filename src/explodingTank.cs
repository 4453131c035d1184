/*
 * A tank that explodes once its health, heath, drops to zero or below through TakeDamage. From
 * then on the sphere collider grows by 0.1 each frame until the radius passes 3, and the mesh and
 * the tank are scheduled for removal. Any Rigidbody that enters the sphere while the tank is
 * exploding is pushed away and damaged.
 */
using UnityEngine;

public class explodingTank : MonoBehaviour {
    public float heath = 10.0f;
    Transform mesh;
    ParticleSystem explosion;
    SphereCollider damageAreaCollider;

    void Awake() {
        mesh = transform.Search("mesh");
        explosion = transform.Search("explosion").GetComponent<ParticleSystem>();
        damageAreaCollider = transform.GetComponent<SphereCollider>();
    }

    void Update() {
        // The radius check ends the explosion: growth stops after the first frame that takes the
        // radius above 3.
        if(heath <= 0 && damageAreaCollider.radius <= 3) {
            if(!explosion.isPlaying) {
                explosion.Stop();
                explosion.Play();
            }

            damageAreaCollider.radius += 0.1f;

            // Destroy only schedules removal, so it is called again while the sphere grows; the
            // mesh is gone after 0.1 s and is then skipped.
            if(mesh != null) {
                Destroy(mesh.gameObject, 0.1f);
            }
            Destroy(this.gameObject, 1.0f);
        }
    }
    
    void OnTriggerEnter(Collider col) {
        Rigidbody rb = col.GetComponent<Rigidbody>();

        if(rb != null && heath <= 0) {
            // Force and damage are divided by the current radius, so objects caught early are hit
            // harder: a radius of 2 gives 50 damage, and 3 gives 33 after truncation.
            rb.AddForceAtPosition((rb.position - transform.position) * 60000 / damageAreaCollider.radius, transform.position);
        
            PlayerHealth l_ThisPlayerHealth = col.GetComponent<PlayerHealth>();
            if(null != l_ThisPlayerHealth) {
                l_ThisPlayerHealth.TakeDamage((int)(100 / damageAreaCollider.radius));
            }

            EnemyBase l_EnemyBase = col.GetComponent<EnemyBase>();
            if(null != l_EnemyBase) {
                l_EnemyBase.TakeDamage((int)(100 / damageAreaCollider.radius), col.transform.position);
            }
        }
    }

    public void TakeDamage(float damage, Vector3 point) {
        heath -= damage;
    }
}
