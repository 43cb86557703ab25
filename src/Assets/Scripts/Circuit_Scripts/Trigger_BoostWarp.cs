/*
 * While the hover component reports warpBoosting, the ShipControls semaphore equals 1 and the ship
 * sits in a boost-warp trigger volume, this refills the ship's energy to max_energy and sets
 * doSimulateKey_U. ShipControls.OnTriggerStay feeds handle_triggerEvent, which raises
 * colliding_player. doWarp runs every frame, and whenever any of the three conditions fails it
 * clears both doSimulateKey_U and colliding_player.
 */
using UnityEngine;

public class Trigger_BoostWarp : MonoBehaviour {

	bool colliding_player = false;

	public virtual void Start () {
	}

	public virtual void Update () {
		doWarp ();
	}

	public virtual void doWarp(){

		if (((Move_Ship_Hover_Component)this.GetComponent (typeof(Move_Ship_Hover_Component))).warpBoosting == true 
						&& ((ShipControls)this.GetComponent (typeof(ShipControls))).boostTunnel_Island_1_semaphore == 1 && colliding_player==true) {
			
			((Move_Ship_Hover_Component)this.GetComponent (typeof(Move_Ship_Hover_Component))).energy_amount = ((Move_Ship_Hover_Component)this.GetComponent (typeof(Move_Ship_Hover_Component))).max_energy;
			((Move_Ship_Hover_Component)this.GetComponent (typeof(Move_Ship_Hover_Component))).doSimulateKey_U=true;
				}

				else {
					((Move_Ship_Hover_Component)this.GetComponent (typeof(Move_Ship_Hover_Component))).doSimulateKey_U=false;
					colliding_player = false;
				}
		}

	public virtual void handle_triggerEvent(Collider other, ShipControls ship){
		if (other.gameObject.tag == "Player") return;
		//-------------------------Boost Warping-------------------//
		if(other.gameObject.tag=="trigger_boostWarp"){ colliding_player=true; }
		return;
	}
}
