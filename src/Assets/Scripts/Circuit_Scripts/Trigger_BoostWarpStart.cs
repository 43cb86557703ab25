/*
 * Starts a boost warp. When a collider tagged for the warp start is reported, it sets the hover
 * component's warp flag and raises the ship's tunnel counter by one.
 */
using UnityEngine;

public class Trigger_BoostWarp_Start : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {}
	
	// Update is called once per frame
	public virtual void Update () {}

	public virtual void doWarp(){
				((Move_Ship_Hover_Component)this.GetComponent (typeof(Move_Ship_Hover_Component))).warpBoosting = true;
				((ShipControls)this.GetComponent (typeof(ShipControls))).boostTunnel_Island_1_semaphore += 1;
		}

	public virtual void handle_triggerEvent(Collider other, ShipControls ship){
		if (other.gameObject.tag == "Player"){
						return;}
		//-------------------------Boost Warping-------------------//
		if(other.gameObject.tag=="trigger_boostWarpStart"){ 
			Debug.Log (" doWarp() start...");
					doWarp();}
		return;
	}
}
