using UnityEngine;

public class RickshawRotate : MonoBehaviour
{
    float speed = 25;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Spins about local Y at 25 degrees per second, whatever the frame rate.
        transform.Rotate(0, Time.deltaTime * speed, 0, Space.Self);
    }
}
