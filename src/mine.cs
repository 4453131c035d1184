/*
 * A mine that arms when the player first enters its trigger, then blinks its head, plays a sound
 * and explodes after a random delay. Arming shows the mesh and picks one of four detonation times,
 * each marked by a base colour. Update advances the timer by 0.1 per frame, so the delay counts
 * frames, not seconds. At detonation the explosion plays, the player takes damage if still inside
 * the trigger, and the mine is removed one second later.
 */
using UnityEngine;

public class mine : MonoBehaviour {
    Transform mesh;
    Renderer head;
    Renderer mineBase;
    bool mineIsActivated;
    float detonationTime;
    float activationTime;
    float blinkTimer;
    bool playerInRange;
    ParticleSystem explosion;
    Collider colPlayer;
    AudioSource activationAudio;
    float[] validChoices = {4f, 7f, 12f, 20f};

    void Awake() {
        mesh = transform.Search("mesh");
        head = transform.Search("head").GetComponent<Renderer>();
        mineBase = mesh.GetComponent<Renderer>();
        mesh.gameObject.SetActive(false);
        explosion = transform.Search("explosion").GetComponent<ParticleSystem>();
        activationAudio = this.transform.GetComponent<AudioSource>();
    }

    void Update() {
        if(mineIsActivated) {
            if(!activationAudio.isPlaying) {
                activationAudio.Play();
            }

            // At 0.1 per frame, a detonation time of 4 passes after about 41 frames and 20 after
            // about 201.
            activationTime += 0.1f;
            blinkTimer += 0.1f;

            // The head is red while blinkTimer is under 2 and white between 2 and 3, then the
            // cycle restarts: about 20 frames red and 10 white.
            if(blinkTimer < 2f) {
                head.material.color = Color.red;
            }

            if(blinkTimer > 2f && blinkTimer < 3f) {
                head.material.color = Color.white;
            }

            if(blinkTimer >= 3) {
                blinkTimer = 0f;
            }

            if(detonationTime < activationTime) {
                activationAudio.Stop();
                // Clearing the flag keeps Update from running the detonation again during the
                // second before removal.
                mineIsActivated = false;
                explosion.Play();
                activationTime = 0;

                if(playerInRange) {
                    PlayerHealth l_PlayerHealth = colPlayer.GetComponent<PlayerHealth>();

                    if(null != l_PlayerHealth) {
                        float distance = Vector3.Distance(transform.position, colPlayer.transform.position);
                        // Damage falls with distance: 100 at the centre and 25 at 3 units,
                        // truncated to an int.
                        float damage = 100 / (distance + 1);
                        l_PlayerHealth.TakeDamage((int)damage);
                    }
                }

                Destroy(gameObject, 1f);
            }
        }
    }

    void OnTriggerEnter(Collider col) {
        // Every entry puts the player in range; only the first arms the mine, so re-entering
        // does not reset the countdown.
        if(col.gameObject.tag == "Player") {
            playerInRange = true;
        }
        if(col.gameObject.tag == "Player" && !mineIsActivated) {
            colPlayer = col;
            mesh.gameObject.SetActive(true);
            mineIsActivated = true;
            detonationTime = validChoices[Random.Range( 0 , validChoices.Length )];

            if(detonationTime == 4f) {
                mineBase.material.color = Color.red;
            }

            if(detonationTime == 7f) {
                mineBase.material.color = Color.magenta;
            }

            if(detonationTime == 12f) {
                mineBase.material.color = Color.gray;
            }

            if(detonationTime == 20f) {
                mineBase.material.color = Color.yellow;
            }
        }
    }

    void OnTriggerExit(Collider col) {
        if(col.gameObject.tag == "Player") {
            playerInRange = false;
        }
    }
}
