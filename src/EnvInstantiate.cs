using UnityEngine;

public class EnvInstantiate : MonoBehaviour
{
    /// <summary>
    /// Static, so hits from every tile add to one counter, and it is never reset on scene reload.
    /// </summary>
    static int count = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        // Each time the player enters this trigger, the RandomTile on a parent object spawns the
        // next piece of environment.
        if (other.gameObject.tag == "Player")
        {
            count++;
            gameObject.transform.GetComponentInParent<RandomTile>().EnvironmentInstantiate();
        }
    }
}
