using UnityEngine;

/// <summary>
/// Spins about one axis, "x", "y" or "z", defaulting to "y". Any other value does nothing.
/// </summary>
public class obstaclerotator : MonoBehaviour
{

    public float MoveSpeed;

    public string axis;

    // Start is called before the first frame update
    void Awake()
    {
        if (axis == string.Empty)
        {
            axis = "y";
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (axis == "y")
        {
            // A positive speed turns in the negative direction, measured in degrees per second.
            transform.eulerAngles += new Vector3(0, -MoveSpeed * Time.deltaTime, 0);
        }

        if (axis == "x")
        {
            transform.Rotate(-MoveSpeed * Time.deltaTime, 0, 0);
        }
        if (axis == "z")
        {
            transform.eulerAngles += new Vector3(0, 0, -MoveSpeed * Time.deltaTime);
        }

    }
}
