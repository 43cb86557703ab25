/*
 * Destroys the ship at once when a collider tagged for insta-kill is reported, through the fly
 * component on the same object; Player-tagged colliders are ignored.
 */
using UnityEngine;

public class Trigger_InstaKill : MonoBehaviour {

	
	public virtual void handle_triggerEvent(Collider other, ShipControls ship){

		if (other.gameObject.tag == "Player"){
						return;}

		//----------InstaKill--------------------

		if(other.gameObject.tag=="trigger_InstaKill"){ 
			print ("player triggered instaKill toooo bad so sad goodbye...");
					((Move_Ship_Fly_Component)this.GetComponent (typeof(Move_Ship_Fly_Component))).doFellOffStage();
				}return;
	}
}
