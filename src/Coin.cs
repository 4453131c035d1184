/*
 * Handles a coin pickup. Once isSpawnable is set, the coin is launched with a random sideways
 * force and its mesh grows from a tiny scale. The mesh spins every frame. When the player collides
 * with the coin, it is removed and counted in both the user profile and the level statistics.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

    [HideInInspector]
    public bool isSpawnable;
    Transform mesh;
    bool spawned = false;
    /// <summary>
    /// Candidate forces for the x and z axes, picked independently; for example, -300 and 500 give
    /// the force (-300, 2000, 500).
    /// </summary>
    float[] validChoices = { -200, -300, -400, -500, -600, 0, 200, 300, 400, 500, 600 };

    void Awake()
    {
        mesh = transform.Search("mesh");
    }
    void AddForce()
    {
        float xForce = validChoices[Random.Range(0, validChoices.Length)];
        float zForce = validChoices[Random.Range(0, validChoices.Length)];
        transform.GetComponent<Rigidbody>().AddForce(new Vector3(xForce, 2000, zForce));
    }

    void Update()
    {
        // The spawned flag makes the shrink and launch happen only once, on the first frame after
        // isSpawnable becomes true.
        if (!spawned && isSpawnable)
        {
            mesh.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            AddForce();
            spawned = true;
        }
        SpawnCoin();
        mesh.RotateAround(mesh.position, mesh.up, 200 * Time.deltaTime);
    }

    void SpawnCoin() {
        // Grows by 0.01 per frame while the y scale is at most 1, so growing from 0.01 takes about
        // 100 frames and ends a little above 1.
        if (mesh.localScale.y <= 1)
        {
            mesh.localScale = mesh.localScale + new Vector3(0.01f, 0.01f, 0.01f);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            transform.gameObject.SetActive(false);
            DestroyObject(transform.gameObject);
            // Both counters are increased after the destroy call, which still works because
            // Destroy takes effect at the end of the frame.
            Persistence.currentProfiles.user.coins++;
            SceneLevelController.mLevelStats.level_collectedCoins++;
        }
    }
}
