/*
 * Shows this object's first child only while the player, found once by the "Player" tag, is within
 * distanceToActivate units, and hides it otherwise. A coroutine started in Awake checks the
 * distance once per second for the object's lifetime, so changes can lag by up to a second.
 */
using UnityEngine;
using System.Collections;

public class ActivateObj : MonoBehaviour {

    private float m_playerDistance;
    GameObject m_player;
    Transform child;
    public int distanceToActivate = 25;
    /// <summary>
    /// Starts true so that the first check can hide a child that begins out of range; with the
    /// default 25, a player 30 units away hides it on the first pass.
    /// </summary>
    bool isActive = true;

	void Awake () 
    {
        m_player = GameObject.FindGameObjectWithTag("Player");
        child = transform.GetChild(0);
        StartCoroutine(activateDeactivate());
	}

    IEnumerator activateDeactivate()
    {
        while (true)
        {
            m_playerDistance = Vector3.Distance(transform.position, m_player.transform.position);
            // Each branch also checks isActive, so SetActive is called only when the state
            // actually changes.
            if (m_playerDistance <= distanceToActivate && !isActive)
            {
                isActive = true;
                child.gameObject.SetActive(true);
            }
            if (m_playerDistance > distanceToActivate && isActive)
            {
                isActive = false;
                child.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(1);
        }
    }
}
