/*
 * Counts laps for the object carrying this script. The lapTargets checkpoints must be entered in
 * array order, tracked by targetsHit, a flag list built in Start that runs parallel to lapTargets.
 * Reaching the last checkpoint with the chain intact clears the flags and increments lapCount.
 */
using UnityEngine;
using System.Collections;

public class LapHandler : MonoBehaviour {

		public Transform[] lapTargets;

		private int lapCount;
		
		ArrayList targetsHit;
		// Use this for initialization
		public virtual void Start () {
				targetsHit = new ArrayList();
				
				foreach (Transform target_marker in lapTargets)
				{
						// initialize to all false
						targetsHit.Add(false);
				}
		}
		
		// OnTriggerEnter
		

    public virtual void OnTriggerEnter(Collider collider)
    {
        for(var i = 0; i < lapTargets.Length; i++)
        {
            if(collider.gameObject.transform == lapTargets[i])
            {
 					// Go in order
 					if ( i == 0 || (bool)targetsHit[i-1] == true)
 					{
		    		targetsHit[i] = true;
		    		print("Triggered Checkpoint " + i);
					
					}
					
					// Lap done?
					if (i == lapTargets.Length - 1 && (bool)targetsHit[i]) {
							ResetTargets();

							++lapCount;
					
							// lapCount keeps rising after 3; only the third lap prints the finish
							// message.
							if (lapCount == 3) print("Ship finished");
							else print ("Lap " + lapCount + " finished");
					}
					
					
	      	// Only the first matching target is handled.
	      	break;
            }

        }

    }
    
    // maybe should move this to ship controls...
    public virtual void ResetTargets(){
    	for (var i = 0; i < targetsHit.Count; i++)
    	{
        		targetsHit[i] = false;
    	}
    }
    
}
