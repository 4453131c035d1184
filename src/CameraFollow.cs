using UnityEngine;

/// <summary>
/// Keeps the camera at the offset to the player that it had at start, and shakes it on demand.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    Transform m_player;
    Vector3 m_offset;
    float m_shakeIntensity;
    float m_shakeDecay;

    void Start()
    {
        m_player = GameObject.FindGameObjectWithTag("Player").transform;
        m_offset = transform.position - m_player.position;
    }

    void Update()
    {
        Vector3 shake = Vector3.zero;
        // The shake is a random offset within the intensity, which falls by the decay each frame
        // until it is spent.
        if (m_shakeIntensity > 0)
        {
            shake = new Vector3(Random.Range(-m_shakeIntensity, m_shakeIntensity), Random.Range(-m_shakeIntensity, m_shakeIntensity), Random.Range(-m_shakeIntensity, m_shakeIntensity));
            m_shakeIntensity -= m_shakeDecay;
        }
        transform.position = m_player.position + m_offset + shake;
    }

    public void StartShake(float intensity, float decay)
    {
        m_shakeIntensity = intensity;
        m_shakeDecay = decay;
    }
}
