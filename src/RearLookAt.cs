/*
 * Each frame sets the local rotation to look along the offset from target to this object, plus
 * position.
 */
using UnityEngine;

public class RearLookAt : MonoBehaviour {

	public Transform target;

	public Vector3 position;



	// Update is called once per frame
	void Update () {
	
		Vector3 dir = transform.localPosition - target.localPosition;

		Quaternion localDir = Quaternion.LookRotation (dir+position);

		transform.localRotation = localDir;


	}
}
