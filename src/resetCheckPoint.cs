/*
 * Clears the stored last checkpoint when the player enters this trigger.
 */
using UnityEngine;

public class resetCheckPoint : MonoBehaviour {
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Player"){
			checkPoint.lastCheckPoint = null;
		}
	}
}
