/*
 * Ends a boost warp. When a collider tagged for the warp end is reported, it clears the warp flag
 * on the hover component of the same object and lowers the ship's tunnel counter by one.
 */
using UnityEngine;

public class Trigger_BoostWarp_End : MonoBehaviour {

	public virtual void Start () {}
	
	public virtual void Update () {}

	public virtual void doWarp(){
		((Move_Ship_Hover_Component)this.GetComponent (typeof(Move_Ship_Hover_Component))).warpBoosting = false;
		((ShipControls)this.GetComponent (typeof(ShipControls))).boostTunnel_Island_1_semaphore -= 1;
	}
	
	public virtual void handle_triggerEvent(Collider other,ShipControls ship)
	{
		if (other.gameObject.tag == "Player"){
						return;}
		//---End of Boost Warp-----
		if(other.gameObject.tag=="trigger_boostWarpEnd"){ 
			print ("player triggered warp boost end...");
					doWarp();}
		return;
	}
}
