using UnityEngine;

/// <summary>
/// Faces the current target and moves straight toward it, then moves on to the next target once
/// within 0.5 units.
/// </summary>
public class TrafficCarScript : MonoBehaviour
{

    //Creating the access for way points willing to store

    public Transform[]  target;

    //creating public instance of speed
    public float speed;

      
     int targetIndex = 0;


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float step = speed * Time.deltaTime;

        //The car is looking at the specified target

        transform.LookAt(target[targetIndex].position);
        transform.position = Vector3.MoveTowards(transform.position, target[targetIndex].position, step);

        
        float distanceToTarget = Vector3.Distance(target[targetIndex].position, transform.position);

        if (distanceToTarget < 0.5f)
        {
            // Wraps after the last target.
            if (targetIndex == target.Length - 1)
            {
                targetIndex = 0;
            }
            else
            {
                targetIndex = targetIndex + 1;
            }
        }

    }
}
