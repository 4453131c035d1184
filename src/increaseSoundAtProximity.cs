/*
 * Sets this object's audio volume each frame from the player's distance: 2 divided by the distance
 * within 9 units, and silence beyond that.
 */
using UnityEngine;

public class increaseSoundAtProximity : MonoBehaviour {
    float m_playerDistance;
    GameObject m_player;
    AudioSource audioSrc;
    void Awake() {
        m_player = GameObject.FindGameObjectWithTag("Player");
        audioSrc = transform.GetComponent<AudioSource>();
    }

    void Update() {
        m_playerDistance = Vector3.Distance(transform.position, m_player.transform.position);

        if(m_playerDistance < 9.0f) {
          // At 4 units this gives 0.5 and just under 9 about 0.22; below 2 units the computed
          // value exceeds 1.
          audioSrc.volume = 2.0f / m_playerDistance;
        } else {
          audioSrc.volume = 0;
        }
    }
}
