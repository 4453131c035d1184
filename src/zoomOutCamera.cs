using UnityEngine;
/// <summary>
/// Zoom camera depending on the player proximity
/// </summary>
public class zoomOutCamera : MonoBehaviour {
	private GameObject m_player;
	public float maxZoomDistance;
	public float minZoomDistance;
	public float distanceToZoomOut;

	void Awake()
	{
		m_player = GameObject.FindGameObjectWithTag ("Player");
	}

	void Update(){
		// Camera.current is null outside of rendering, so the main camera is zoomed; without one
		// the frame is skipped.
		Camera camera = Camera.main;
		if (null == camera) {
			return;
		}
		float playerCameraDistance = Vector3.Distance (transform.position, m_player.transform.position);		
		// Field of view moves 0.5 degrees per frame until it reaches its limit.
		if(playerCameraDistance < distanceToZoomOut) {//player is close
			if(camera.fieldOfView < maxZoomDistance){
				camera.fieldOfView += 0.5f;
			}
		}
		else { //player is far away
			if(camera.fieldOfView > minZoomDistance)
				camera.fieldOfView -= 0.5f;			
		}
	}
}
