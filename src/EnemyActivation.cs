/*
 * Keeps this object's first child, the enemy itself, switched on only while it is within
 * distanceToActivate of the Player-tagged object. Awake calls the child's EnemyBase.Awake
 * directly, so the enemy's setup does not depend on the child being active. A coroutine then
 * rechecks the distance once per second until the child is gone.
 */
using System.Collections;
using UnityEngine;

public class EnemyActivation : MonoBehaviour
{
    /// <summary>
    /// SpawnEnemy sets this to 0 to hold a queued enemy back and to 20 when releasing it.
    /// </summary>
    public int distanceToActivate = 15;
    private float m_playerDistance;
    private GameObject m_player;
    private Transform child;
    void Awake()
    {
        m_player = GameObject.FindGameObjectWithTag("Player");
        // Only child index 0 is managed, and GetChild throws if there is no child.
        child = transform.GetChild(0);
        EnemyBase script = child.GetComponent<EnemyBase>();
        if (script != null)
        {
            script.Awake();
        }
        StartCoroutine(activateEnemy());
    }

    IEnumerator activateEnemy()
    {
        while (true)
        {
            // Unity's overloaded == makes a destroyed Transform equal null, so the loop ends for
            // good once the child is destroyed.
            if (null == child || null == m_player.transform)
            {
                break;
            }
            m_playerDistance = Vector3.Distance(child.position, m_player.transform.position);
            // Exactly one of the two checks applies: with the default 15, a distance of 15
            // activates the child and 15.01 deactivates it.
            if (m_playerDistance <= distanceToActivate)
            {
                if (child.gameObject.activeInHierarchy == false)
                {
                    child.gameObject.SetActive(true);
                }
            }
            if (m_playerDistance > distanceToActivate)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    child.gameObject.SetActive(false);
                }
            }
            yield return new WaitForSeconds(1);
        }
    }
}
