/*
 * Once the explodingTank on this object has heath at or below 0, destroys the laser after 0.1 s
 * and the battery after 1 s.
 */
using UnityEngine;

public class Level6LaserDeactivating : MonoBehaviour {
    public Transform laser;
    public Transform battery;

    void Update () {
        if(transform.GetComponent<explodingTank>().heath <= 0)
        {
            Destroy(laser.gameObject, 0.1f);
            Destroy(battery.gameObject, 1);
        }
	}
}
