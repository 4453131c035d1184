/*
 * Destroys itself with a message once batteryes has no children left. Its particles start red for
 * the first 100 physics steps and for 100 steps after each player collision, and cyan the rest of
 * the time.
 */
using UnityEngine;

public class forcefield : MonoBehaviour {
    float counter;
    ParticleSystem l_ParticleSystem;
    public Transform batteryes;

    void Start() {
        l_ParticleSystem = transform.GetComponent<ParticleSystem>();
    }

    void FixedUpdate() {
        if(batteryes.childCount == 0) {
            messageBox.setText("Forcefield deactivated");
            Destroy(transform.gameObject, 0.0f);
        }

        counter++;
        if(counter <= 100) {
            l_ParticleSystem.startColor = Color.red;
        } else {
            l_ParticleSystem.startColor = Color.cyan;
        }
    }

    void OnCollisionEnter(Collision col) {
        if(col.gameObject.tag == "Player") {
            counter = 0;
        }
    }
}
