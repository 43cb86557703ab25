/*
 * Drives a NavMeshAgent around the targets array in a loop: after the countdown it aims at the
 * first target, sets the agent's destination to the current target each frame while the agent is
 * enabled, and on entering a target's trigger switches to the target after it, wrapping back to
 * the first.
 */
using UnityEngine;

public class Seek : MonoBehaviour {

	public Transform [] targets;
	private Transform target;
	
	// SET off time
	public float timeToStart;


	// Use this for initialization
	public virtual void Start () {
	
			// Flipping the sign of the z scale mirrors the object along its local z axis.
			float scaleZOld = transform.localScale.z * -1;
			var scaleNew = transform.localScale;
			scaleNew.z = scaleZOld;
			transform.localScale = scaleNew;
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		bool on = true;
		if (timeToStart > 3 ) timeToStart -= Time.deltaTime;
		else if (timeToStart > 0 || target == null)
		{
			print("Go!");
			target = targets[0];
			timeToStart = -1;
		}
		else if (((NavMeshAgent)GetComponent (typeof (NavMeshAgent))).enabled == on)  ((NavMeshAgent)GetComponent (typeof (NavMeshAgent))).destination = target.position;

	}
    
    public virtual void OnTriggerEnter(Collider collider)
    {
    		
        for(var i = 0; i < targets.Length; i++)
        {
            if(collider.gameObject.transform == targets[i]){
            	
            	if (i == targets.Length-1) target = targets[0];
            	else target = targets[i + 1];
            	break;
            }		
        }

    }

}
