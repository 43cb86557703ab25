/*
 * Moves the object carrying this script to endPoint's position when its trigger touches the
 * collider whose own Transform is startPoint, and switches the NavMeshAgent off around the move so
 * the agent cannot hold or snap it back on the navmesh.
 */
using UnityEngine;

public class AI_ToPortal : MonoBehaviour {

		public Transform startPoint;
		public Transform endPoint;
		public bool useSpawnDirection;
		public Vector3 spawn_direction;
		
		public virtual void OnTriggerEnter(Collider collider)
		{
				if(collider.gameObject.transform == startPoint)
				{
						// Hit teleporter
						print("Hit Teleport");
						// https://forum.unity3d.com/threads/how-to-enabled-navmesh-during-runtime.162219/
						// https://answers.unity.com/questions/595544/nav-mesh-important-when-teleporting-an-object.html
						((Behaviour)GetComponent("NavMeshAgent")).enabled = false;
						transform.position = endPoint.position;
						((Behaviour)GetComponent("NavMeshAgent")).enabled = true;
				}
		}

}
