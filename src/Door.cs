/*
 * Drives a two-part door whose halves are PathFollowers named doorMesh1 and doorMesh2. Start sets
 * both stop points to 0. When the player enters the trigger and the door is unlocked, both move to
 * point 1 and a sound plays. Leaving sends them back to point 0. A locked door only shows "Door is
 * locked". isLoked is public, and boss scripts set it to false when they die.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    bool isOpenDoor = false;
    PathFollower Door1;
    PathFollower Door2;
    public bool isLoked;
    AudioSource doortAudio;
    void Awake()
    {
        Door1 = transform.Search("doorMesh1").GetComponent<PathFollower>();
        Door2 = transform.Search("doorMesh2").GetComponent<PathFollower>();
        // PathFollower.Awake is called directly on both halves within this Awake, before Start
        // writes their stop points.
        Door1.Awake();
        Door2.Awake();
        doortAudio = transform.GetComponent<AudioSource>();
    }

    void Start()
    {
        Door1.stopAtPoint = 0;
        Door2.stopAtPoint = 0;
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.tag != "TouchMaskTag")
        {
            if (!isLoked)
            {
                Door1.stopAtPoint = 1;
                Door2.stopAtPoint = 1;
                if (!doortAudio.isPlaying)
                {
                    doortAudio.Play();
                }
            }
            else
            {
                messageBox.setText("Door is locked");
            }


        }
    }
    void OnTriggerExit(Collider col)
    {

        // When the door is locked, leaving the trigger does nothing, so the halves stay where they
        // are.
        if (col.gameObject.tag == "Player" && col.gameObject.tag != "TouchMaskTag" && !isLoked)
        {
            Door1.stopAtPoint = 0;
            Door2.stopAtPoint = 0;
            // Stopping first means the check below always finds the audio idle and replays the
            // sound from the start.
            doortAudio.Stop();
            if (!doortAudio.isPlaying)
            {
                doortAudio.Play();
            }
        }
    }
}
