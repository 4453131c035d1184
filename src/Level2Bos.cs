/*
 * Drives effects for the level-2 boss based on its PathFollower's current point. At points 5 and 6
 * it shows the health bar and blinks three renderers between red and grey. At point 7 it hides the
 * bar and resets them to grey. Once the EnemyBase on the same object is dead, it hides the bar,
 * unlocks the exit door and sets the message text, and this repeats every frame after death.
 */
using UnityEngine;

public class Level2Bos : MonoBehaviour {

    public Transform endLevelDoor;

    PathFollower pathFollwerScript;
    Transform l_healtBar;
    EnemyBase l_EnemyBase;

    Renderer Box001;
    Renderer wing;
    Renderer wing001;
    float colorBlinkTimer;
    void Awake()
    {
        pathFollwerScript = transform.GetComponent<PathFollower>();
        l_healtBar = transform.Search("healtBar");
        l_EnemyBase = transform.GetComponent<EnemyBase>();
        Box001 = transform.Search("Box001").GetComponent<Renderer>();
        wing = transform.Search("wing").GetComponent<Renderer>();
        wing001 = transform.Search("wing001").GetComponent<Renderer>();
    }

    void Update ()
    {
        // Grows by 0.1 per frame, so passing 3 takes 31 frames, and that is the interval between
        // colour flips.
        colorBlinkTimer += 0.1f;
        if (pathFollwerScript.currentPoint == 5 || pathFollwerScript.currentPoint == 6)
        {
            l_healtBar.gameObject.SetActive(true);
            // At most one flip happens per frame, because the branch that runs first resets the
            // timer to 0 before the second check.
            if (Box001.material.color != Color.red && colorBlinkTimer > 3 )
            {
                colorBlinkTimer = 0;
                Box001.material.color = Color.red;
                wing.material.color = Color.red;
                wing001.material.color = Color.red;
            }
            if (Box001.material.color == Color.red && colorBlinkTimer > 3)
            {
                colorBlinkTimer = 0;
                Box001.material.color = Color.grey;
                wing.material.color = Color.grey;
                wing001.material.color = Color.grey;
            }
        }
        if(pathFollwerScript.currentPoint == 7)
        {
            l_healtBar.gameObject.SetActive(false);
            Box001.material.color = Color.grey;
            wing.material.color = Color.grey;
            wing001.material.color = Color.grey;
            
        }
        if(l_EnemyBase.m_isDead)
        {
            l_healtBar.gameObject.SetActive(false);
            endLevelDoor.GetComponent<Door>().isLoked = false;
            messageBox.messageText.text = "Door opened";
        }
	}
}
