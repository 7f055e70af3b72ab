using UnityEngine;

public class WheelRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Turns 20 degrees per frame about local X, so the spin speed depends on frame rate.
        transform.Rotate(20f, 0, 0);
	}
}
