/*
 * Records the collider that this object's particles last struck, ignoring objects tagged Player or
 * TouchMaskTag; this class never clears the flag.
 */
using UnityEngine;

public class ParticleSystemColider : MonoBehaviour {
    [HideInInspector]
    public bool m_colided;
    [HideInInspector]
    public Collider m_collider;

    void OnParticleCollision(GameObject col) {
        if(col.tag != "Player" && col.tag != "TouchMaskTag") {
            m_collider = col.GetComponent<Collider>();
            m_colided = true;
        }
    }
}
