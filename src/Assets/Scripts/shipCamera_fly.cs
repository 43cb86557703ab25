/*
 * Each frame that a target is set, the camera is placed distanceToFollow units from the target
 * along world X (−6 by default), at the target's Y and Z, and then turned to face it.
 */
using UnityEngine;

[System.Serializable]
public class shipCamera_fly : MonoBehaviour
{
	public Transform target;
	public float distanceToFollow;
	private Vector3 newPosition;

	public float camera_y;
	public float camera_z;

	public shipCamera_fly () {
		distanceToFollow = -6;
	}

	void Update ()
	{
		if (target != null)
			look ();
	}

	public void look ()
	{
		//do the points continually forward...
		newPosition = new Vector3 (target.position.x + distanceToFollow, target.position.y, target.position.z);

		transform.position = newPosition;

		//point the camera at the target
		transform.LookAt (target, Vector3.up);
	}
}
