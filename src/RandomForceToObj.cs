/*
 * Pushes this object's Rigidbody with a random force every 4 seconds, in a coroutine started from
 * Awake that loops for the object's lifetime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomForceToObj : MonoBehaviour {
    float[] validAngleChoices = {-10f, -40f, -80f, -100f, -120f, -150f, 150f, 120f, 100f, 80f, 40f, 10f};
    float[] validForceChoices = {100f};

    void Awake() {
        StartCoroutine(applyRandomForce());
    }

    IEnumerator applyRandomForce() {
        while(true) {
          // X and Z are picked independently from the table and used as force components. Y is the
          // object's height plus 0.5, so objects placed higher get a stronger upward push.
          var force = new Vector3(validAngleChoices[Random.Range( 0 , validAngleChoices.Length )], transform.position.y + 0.5f, validAngleChoices[Random.Range( 0 , validAngleChoices.Length )]);
          transform.GetComponent<Rigidbody>().AddForceAtPosition(force, transform.position);
          yield return new WaitForSeconds(4);
        }
    }
}
