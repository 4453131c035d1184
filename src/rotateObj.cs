using UnityEngine;

public class rotateObj : MonoBehaviour {
	public int rotationSpeed = 50;
	public int direction = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the object's own up axis. Degrees per second are rotationSpeed times
		// direction, so -1 reverses the spin.
		transform.RotateAround (transform.position, transform.up, direction * rotationSpeed * Time.deltaTime);
	}
}
