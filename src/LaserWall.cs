/*
 * Casts a laser from this object and kills the player it hits. On each frame that the player is
 * within 20 units of startPoint, a ray runs from this object's position along startPoint's forward
 * axis, up to 500 units, against the Shootable layer only. A hit on the player passes the player's
 * full current health as damage. Any hit also uses its distance to size and scroll two beam
 * planes. Start gives an attached PathFollower the difficulty-based speed from gameConfigFile.
 */
using UnityEngine;

public class LaserWall : MonoBehaviour
{
    Ray shootRay;
    RaycastHit shootHit;           // A raycast hit to get information about what was hit.
    int shootableMask;             // A layer mask so the raycast only hits things on the shootable layer.
    Transform startPoint;
    Transform plane1;
    Transform plane2;
    GameObject m_player;           
    PathFollower laserPathFollower;
  
    float range = 500f;
  
    void Start() {
        shootableMask = LayerMask.GetMask("Shootable");
        startPoint = transform.Search("startPoint");
        plane1 = transform.Search("plane1");
        plane2 = transform.Search("plane2");
        m_player = GameObject.FindGameObjectWithTag("Player");

        laserPathFollower = transform.GetComponent<PathFollower>();
        // A laser without a PathFollower stays in place and skips the speed setting.
        if(null != laserPathFollower) {
            laserPathFollower.speed = gameConfigFile.movingLaserSpeed;
        }
    }

    void Update() {
        if(Vector3.Distance(startPoint.position, m_player.transform.position) < 20f) {
            shootRay.origin = transform.position;
            shootRay.direction = startPoint.forward;

            if(Physics.Raycast (shootRay, out shootHit, range, shootableMask)) {
                if(shootHit.collider != null && shootHit.collider.gameObject != null && shootHit.collider.gameObject == m_player) {
                    PlayerHealth l_PlayerHealth = m_player.GetComponent<PlayerHealth>();
                    l_PlayerHealth.TakeDamage(l_PlayerHealth.currentHealth);
                }

                // Distance is measured from startPoint, not from the ray origin.
                float distance = Vector3.Distance(startPoint.position, shootHit.point);

                // Length is distance/10 and the texture tiles once per unit, so a hit 35 units
                // away gives an x scale of 3.5 and 35 tiles.
                plane1.localScale  = new Vector3(distance / 10f, plane1.localScale.y, plane1.localScale.z);
                Renderer renderer1 = plane1.GetComponent<Renderer>();
                renderer1.material.mainTextureOffset = new Vector2(renderer1.material.mainTextureOffset.x - 0.1f, 0);
                renderer1.material.mainTextureScale = new Vector2(distance, renderer1.material.mainTextureScale.y);
                // The offset drops 0.1 per frame and is reset once it passes -90, which is about
                // every 900 frames.
                if(renderer1.material.mainTextureOffset.x < -90) {
                    renderer1.material.mainTextureOffset = Vector2.zero;
                }

                plane2.localScale  = new Vector3(distance / 10f, plane2.localScale.y, plane2.localScale.z);
                Renderer renderer2 = plane2.GetComponent<Renderer>();
                renderer2.material.mainTextureOffset = new Vector2(renderer2.material.mainTextureOffset.x - 0.1f, 0);
                renderer2.material.mainTextureScale = new Vector2(distance, renderer2.material.mainTextureScale.y);
                if(renderer2.material.mainTextureOffset.x < -90) {
                    renderer2.material.mainTextureOffset = Vector2.zero;
                }
            }
        }
    }
}
