/*
 * Moves this obstacle through its waypoints in order at MoveSpeed units per second, looping from
 * the last waypoint back to the first.
 */
using UnityEngine;

public class obstaclemoverr : MonoBehaviour
{
    public Transform[] waypoints;
    private int currentwaypoint;

    public float MoveSpeed;


    // Start is called before the first frame update
    void Start()
    {
        transform.position = waypoints[0].position;
        currentwaypoint = 0;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // MoveTowards lands exactly on the target once it is within one step, so this check sees
        // the arrival and moves the index on. Past the last waypoint, the index wraps to 0.
        if (transform.position == waypoints[currentwaypoint].position)
        {
            currentwaypoint = currentwaypoint + 1;
        }
        if (currentwaypoint == waypoints.Length)
        {
            currentwaypoint = 0;
        }

        transform.position = Vector3.MoveTowards(transform.position, waypoints[currentwaypoint].position, MoveSpeed * Time.deltaTime);
    }

    
    
}
