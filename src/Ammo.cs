/*
 * Records what an ammo object hits, for other code to read from these public fields. Only objects
 * on layer 9 count, and those tagged "Player" or "TouchMaskTag" are ignored. m_colided is set to
 * true here but never cleared.
 */
using UnityEngine;

public class Ammo : MonoBehaviour
{
    [HideInInspector]
    public bool m_colided;
    [HideInInspector]
    public Collider m_collider;
    [HideInInspector]
    public Collision m_Collision;
    [HideInInspector]
    public Vector3 m_contactPoint;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == 9 && col.gameObject.tag != "Player" && col.gameObject.tag != "TouchMaskTag")
        {
            // A trigger hit records only the collider; m_Collision and m_contactPoint keep
            // whatever they held before.
            m_collider = col;
            m_colided = true;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.layer == 9 && col.gameObject.tag != "Player" && col.gameObject.tag != "TouchMaskTag")
        {
            m_Collision = col;
            m_collider = col.gameObject.GetComponent<Collider>();
            // Stores the surface normal of the first contact, not its position.
            m_contactPoint = m_Collision.contacts[0].normal;
            m_colided = true;
        }
    }
}
