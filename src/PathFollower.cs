/*
 * Moves this object round a loop of waypoints in FixedUpdate after a start delay, optionally
 * turning it to face the current point. Each step covers a share of the remaining offset, so the
 * object slows near each point. It moves on to the next point within reachDist unless that point's
 * index equals stopAtPoint; Awake sets stopAtPoint to -1, which matches no point.
 */
using UnityEngine;

public class PathFollower : MonoBehaviour {
    public Transform[] path; 
    public int currentPoint; //фактическая точка
    public float speed = 0.5f; //скорость перемещения
    public float reachDist = 0.3f; //как близко до точки пути должен объект приблизиться, чтобы решил, что тот «достигнул» его
    public bool orietateObjByDirection; 
    public float delayStart;
    float time;
    [HideInInspector]
    public int stopAtPoint;

    public void Awake() {
        stopAtPoint = -1;
    }

    void FixedUpdate() {
        // time grows 0.01 per physics step, so a delayStart of 1 waits about 100 steps.
        time += 0.01f;

        if(time > delayStart) {
            Vector3 direction = path[currentPoint].position - transform.position;  

            if(orietateObjByDirection) {
                transform.LookAt(path[currentPoint].position);
            }

            transform.position += direction * Time.deltaTime * speed;

            if (direction.magnitude <= reachDist && stopAtPoint != currentPoint) {
                ++currentPoint;
            }

            if (currentPoint >= path.Length) {
                currentPoint = 0;
            }
        }
    }

    void OnDrawGizmos() {
        if (path.Length > 0)
        {   
            for (int i = 0; i < path.Length; i++)
            {
                if (path[i] != null)
                {
                    Gizmos.DrawSphere(path[i].position, reachDist);
                }
            }
        }
    }
}
