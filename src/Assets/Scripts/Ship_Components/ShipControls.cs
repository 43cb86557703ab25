/*
 * Central controller for a ship that switches between hover and fly movement and holds references
 * to the movement, trigger, camera and collision components on the same GameObject. Awake gathers
 * those components and enters hover mode. On each physics step, FixedUpdate runs the active mode's
 * movement, shield and boost checks and sends the speed, lap place and a title to the
 * MessagePlayer until the ship has blown up. Query methods return the active mode's values for
 * scripts such as SoundManager, and Unity's trigger and collision callbacks are forwarded to the
 * matching components.
 */
using UnityEngine;

[System.Serializable]
public class ShipControls : MonoBehaviour {

	public
		emove_mode move_mode;
	
	private Move_Ship_Fly_Component flyComponent; 
	private Move_Ship_Hover_Component hoverComponent; 
	private Trigger_ToPortal_Component toPortalTriggerComponent;
	private Trigger_ToTrack_Component toTrackTriggerComponent;
	private Trigger_BoostWarp_Start warpBoostStartTriggerComponent;
	private Trigger_BoostWarp_End warpBoostEndTriggerComponent;
	private Trigger_BoostWarp warpBoostTriggerComponent;
	private Trigger_Tutorial tutorialTriggerComponent;
	private Trigger_LapPair lapPairlTriggerComponent;
	private Trigger_InstaKill instaKilllTriggerComponent;
	private ship_collision_component  collisionMan;

	private Camera_Manager cameraManComponent; 
	/// <summary>
	/// Indices passed to Camera_Manager.SelectCamera when entering each mode.
	/// </summary>
	private int cam_hover_id=0, cam_fly_id=1;

	/// <summary>
	/// Multiplier from internal velocity to the speed shown on screen.
	/// </summary>
	public int speed_UI_scale=60;
	/// <summary>
	/// Read by Trigger_BoostWarp, which refills energy only while this equals 1.
	/// </summary>
	public int boostTunnel_Island_1_semaphore = 0;
	public Transform guiBG;
	public GUITexture guiTexturetoUse, guiTexturetoUse_ui;

	public virtual void Awake () {
		// Must run before assign_move_mode_hover, which calls into hoverComponent and
		// cameraManComponent, both fetched here.
		do_init_components ();

		assign_move_mode_hover();
		this.transform.rigidbody.useGravity = false;
	}

	public virtual void do_init_components(){
		// The type is turned into a name string for the string overload of GetComponent. A missing
		// component only logs an error, and startup carries on.
		check_component (string.Empty+ typeof(Move_Ship_Fly_Component));
		check_component (string.Empty+ typeof(Move_Ship_Hover_Component));
		check_component (string.Empty+ typeof(Trigger_ToPortal_Component));
		check_component (string.Empty+ typeof(Trigger_ToTrack_Component));
		check_component (string.Empty+ typeof(Camera_Manager));
		check_component (string.Empty+ typeof(ship_collision_component));
		check_component (string.Empty+ typeof(ship_collision_component));
		
		flyComponent = this.gameObject.GetComponent (typeof(Move_Ship_Fly_Component)) as Move_Ship_Fly_Component;
		hoverComponent = this.gameObject.GetComponent (typeof(Move_Ship_Hover_Component)) as Move_Ship_Hover_Component;
		toPortalTriggerComponent = this.gameObject.GetComponent (typeof(Trigger_ToPortal_Component)) as Trigger_ToPortal_Component;
		toTrackTriggerComponent = this.gameObject.GetComponent (typeof(Trigger_ToTrack_Component)) as Trigger_ToTrack_Component;
		cameraManComponent = this.gameObject.GetComponent (typeof(Camera_Manager)) as Camera_Manager;
		collisionMan=this.gameObject.GetComponent (typeof(ship_collision_component)) as ship_collision_component;
		warpBoostStartTriggerComponent=this.gameObject.GetComponent (typeof(Trigger_BoostWarp_Start)) as Trigger_BoostWarp_Start;
		warpBoostEndTriggerComponent=this.gameObject.GetComponent (typeof(Trigger_BoostWarp_End)) as Trigger_BoostWarp_End;
		warpBoostTriggerComponent=this.gameObject.GetComponent (typeof(Trigger_BoostWarp)) as Trigger_BoostWarp;
		tutorialTriggerComponent=this.gameObject.GetComponent (typeof(Trigger_Tutorial)) as Trigger_Tutorial;
		lapPairlTriggerComponent=this.gameObject.GetComponent (typeof(Trigger_LapPair)) as Trigger_LapPair;
		instaKilllTriggerComponent=this.gameObject.GetComponent (typeof(Trigger_InstaKill)) as Trigger_InstaKill;
	}

	public virtual void check_component(string component){
		var c = this.GetComponent (component);
		if (!c) {Debug.LogError (string.Empty + "There is no component: " + component); }
	}

	/// <summary>
	/// Sets the mode flag, movement component, camera, and the bump and collision components
	/// together, so they all agree on the current mode.
	/// </summary>
	public virtual void assign_move_mode_hover(){
		move_mode = emove_mode.HOVER;
		hoverComponent.do_start_hover(); cameraManComponent.SelectCamera(cam_hover_id);
		((Ship_Bump)this.GetComponent (typeof(Ship_Bump))).setMode_Hover ();
		((ship_collision_component)this.GetComponent (typeof(ship_collision_component))).setMode_Hover();
	}
	public virtual void assign_move_mode_fly(){
		move_mode = emove_mode.FLY; 
		flyComponent.do_start_fly(); cameraManComponent.SelectCamera(cam_fly_id);
		((Ship_Bump)this.GetComponent (typeof(Ship_Bump))).setMode_Fly ();
		((ship_collision_component)this.GetComponent (typeof(ship_collision_component))).setMode_Fly();
	}

	public virtual void FixedUpdate () {

		// Once either movement component reports didBoom, none of the code below runs and all
		// messages are cleared instead.
		if (hoverComponent.didBoom == false && flyComponent.didBoom == false) {

						string msg=string.Empty;

						// HUD text is refreshed only until LapManager marks the race as finished.
						if(((LapManager)this.GetComponent (typeof(LapManager))).finishedRace==false){
							msg="AUph" ;(this.gameObject.GetComponent(typeof(MessagePlayer)) as MessagePlayer).playMessage_speed_title(msg,0,0,0,0,0);

							msg=((LapManager)this.GetComponent (typeof(LapManager))).get_ship_lap_place();
							(this.gameObject.GetComponent(typeof(MessagePlayer)) as MessagePlayer).playMessage_lap_place(msg,0,0,0,0,0);
						}

						if (move_mode == emove_mode.HOVER) {
								hoverComponent.hover_move ();
								hoverComponent.check_doShield ();
								hoverComponent.check_doBoost ();


								if(((LapManager)this.GetComponent (typeof(LapManager))).finishedRace==false){
										// The speed is scaled and shown with three decimals; for
										// example, velocity 1.5 × 60 gives "90.000".
										msg=string.Format("{0:F3}", ((Move_Ship_Hover_Component)this.GetComponent (typeof(Move_Ship_Hover_Component))).velocity*speed_UI_scale);
										(this.gameObject.GetComponent(typeof(MessagePlayer)) as MessagePlayer).playMessage_speed(msg,0,0,0,0,0);

									}
						}
		
						if (move_mode == emove_mode.FLY) {
								flyComponent.fly_move ();
								flyComponent.check_doShield ();
								flyComponent.check_doBoost ();
						
								if(((LapManager)this.GetComponent (typeof(LapManager))).finishedRace==false){
										// The fly branch scales ui_velocity, where the hover
										// branch uses velocity.
										msg=string.Format("{0:F3}", ((Move_Ship_Fly_Component)this.GetComponent (typeof(Move_Ship_Fly_Component))).ui_velocity*speed_UI_scale);
										(this.gameObject.GetComponent(typeof(MessagePlayer)) as MessagePlayer).playMessage_speed(msg,0,0,0,0,0);
									}
						}
				}

		else (this.gameObject.GetComponent(typeof(MessagePlayer)) as MessagePlayer).killAllMessages();
	}

	//*---------------Queries----------------------*

	public virtual float get_Velocity(){
		// Hover mode returns ui_velocity while fly mode returns velocity; SoundManager derives the
		// engine pitch from this value.
		if (move_mode == emove_mode.HOVER)
						return ((Move_Ship_Hover_Component)this.GetComponent (typeof(Move_Ship_Hover_Component))).ui_velocity; 
				else
						return ((Move_Ship_Fly_Component)this.GetComponent (typeof(Move_Ship_Fly_Component))).velocity;
	}

	public virtual float get_energy_amount(){
		if (move_mode == emove_mode.HOVER) return hoverComponent.energy_amount;
		else return flyComponent.energy_amount;
	}
	public virtual float get_max_energy(){
		if (move_mode == emove_mode.HOVER) return hoverComponent.max_energy;
		else return flyComponent.max_energy;
	}
	public virtual float get_ui_velocity(){
		if (move_mode == emove_mode.HOVER) return hoverComponent.ui_velocity;
		else return flyComponent.ui_velocity;
	}
	public virtual float get_topSpeed(){
		if (move_mode == emove_mode.HOVER) return hoverComponent.topSpeed;
		else return flyComponent.topSpeed;
	}
	public virtual float get_BarMax(){
		if (move_mode == emove_mode.HOVER) return hoverComponent.BarMax;
		else return flyComponent.BarMax;
	}
	public virtual float get_cooldown(){
		// Weapon cooldown comes from ShootingManager whatever the movement mode.
		return ((ShootingManager)this.GetComponent (typeof(ShootingManager))).cooldown;
	}
	public virtual float get_cooldownMax(){
		return ((ShootingManager)this.GetComponent (typeof(ShootingManager))).cooldown_max;
	}
	/// <summary>
	/// True if either mode's component has blown up; the hover component is checked first.
	/// </summary>
	public virtual bool didBoom(){
		bool bb = hoverComponent.didBoom;
		if(bb==false){bb = flyComponent.didBoom;}
		return bb;
	}
	public virtual bool isOffTrack(){
		// Reads the hover component's flag in both modes.
		return hoverComponent.isFallingOffTrack;
	}
	
	//*--------------Set Values---------------------*
	public virtual void add_energy_amount(int val){
		// Adds to the active mode's energy with no cap against max_energy here, and a negative val
		// drains it.
		if (move_mode == emove_mode.HOVER)
						hoverComponent.energy_amount+=val;
		else flyComponent.energy_amount+=val;
	}

	public virtual void kill_gui_bg(){
		guiBG.renderer.enabled = false;
	}

	public virtual void playSound_Pickup(){
		((SoundManager)this.GetComponent (typeof(SoundManager))).play_pickUp ();
	}

	 //*---------------Triggers----------------------*
	 
	public virtual void OnTriggerEnter(Collider other){
				// Each trigger entry is passed to all seven handlers in turn, whatever the other
				// collider is.
				toPortalTriggerComponent.handle_triggerEvent (other,this);
				toTrackTriggerComponent.handle_triggerEvent (other,this);
				warpBoostStartTriggerComponent.handle_triggerEvent (other,this);
				warpBoostEndTriggerComponent.handle_triggerEvent (other,this);
				tutorialTriggerComponent.handle_triggerEvent (other);
				lapPairlTriggerComponent.handle_triggerEvent(other,this);
				instaKilllTriggerComponent.handle_triggerEvent(other,this);
	}
	public virtual void OnTriggerStay(Collider other){
				// Unity calls this on every physics step while the ship stays inside a trigger,
				// which keeps Trigger_BoostWarp's colliding_player raised for as long as the ship
				// remains in a boost-warp volume.
				warpBoostTriggerComponent.handle_triggerEvent (other,this);
	}
	public virtual void OnCollisionEnter (Collision collision){
				((ship_collision_component)this.GetComponent (typeof(ship_collision_component))).handle_CollisionEvent(collision);
		}
}
