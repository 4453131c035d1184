/*
 * Scales a health bar's fill along x to the fraction of health remaining.
 */
using UnityEngine;

public class HealtBar : MonoBehaviour
{
    Transform healtLeft;


    public float initialHealt = 100f;
    public float currentHealtLeft = 100f;

    void Awake()
    {
        healtLeft = this.transform.Search("healtLeft");
    }

    // Update is called once per frame
    void Update()
    {
        // Full health gives a width of 0.96; 50 of 100 gives 0.48.
        healtLeft.localScale = new Vector3((currentHealtLeft * 0.96f) / initialHealt, healtLeft.localScale.y, healtLeft.localScale.z);
    }
}
