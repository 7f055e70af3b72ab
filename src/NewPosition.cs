using UnityEngine;

public class NewPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Moves the object 662 units along its own forward axis once, when it spawns.
        transform.Translate(0, 0, 662f);



	}
	
	// Update is called once per frame
	void Update () {



        
	}




}
