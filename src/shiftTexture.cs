using UnityEngine;

public class shiftTexture : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Renderer renderer = transform.GetComponent<Renderer>();
		// Scrolls the texture 0.005 UV units per frame, so the speed depends on frame rate and not
		// on time.
		renderer.material.mainTextureOffset = new Vector2 (0, renderer.material.mainTextureOffset.y + 0.005f);
		// The offset only grows, so this reset to zero is never reached while the offset is
		// positive.
		if (renderer.material.mainTextureOffset.y < -90) {
					renderer.material.mainTextureOffset = Vector2.zero;
				}
	}
}
