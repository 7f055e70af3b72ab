using UnityEngine;

public class CoinRotate : MonoBehaviour
{
    /// <summary>
    /// Degrees per second around Y. It is scaled by deltaTime, so coins stop turning while
    /// timeScale is 0.
    /// </summary>
    float rotSpeed = 60.0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, rotSpeed * Time.deltaTime, 0);

    }
}
