/*
 * Reacts to trigger collisions during a race. Lap-pair markers are passed to a LapManager, portal
 * and track markers teleport the player and switch the ship between fly and hover movement,
 * tutorial markers set flags on every TutorialManager, and energy and point pickups reward the
 * player. The handle_triggerEvent methods are not Unity messages, so a caller must invoke them and
 * supply the ShipControls. The pickups use Unity's own OnTriggerEnter instead. A collected pickup
 * hides its emitter's renderer and queues a timestamped respawn order. Its Update shows the
 * renderer again once timeRespawn seconds of real time have passed, and that enabled flag is what
 * marks the pickup as available.
 */
using UnityEngine;
using System;

/* Trigger functions used in support of LapPair functionality.
 * 
 * 
 */
 

[System.Serializable]
public class Trigger_LapPair : MonoBehaviour
{
	//input override from Trigger_Driver
	public LapManager lapman;
	
	public Trigger_LapPair()
	{
		
	}

	/// <summary>
	/// Returns early when the colliding object carries the "Player" tag, so only colliders tagged
	/// as lap-pair markers go on. The two tags are checked separately: an A-tagged object calls
	/// only doLapPair_A, and a B-tagged one calls only doLapPair_B.
	/// </summary>
	public virtual void handle_triggerEvent(Collider other, ShipControls ship)
	{
		//check if the ship colliding with this is the player (this object also gets used by the bicyclist,
		//	who would then count as a lap, too.
		//check for the lapPair "A" and let the lapManager manage counting the lap(s) and restarting timers.
		if(other.gameObject.tag == "Player")
			return;
		if(other.gameObject.tag == "trigger_lapPair_A")
		{
			print("player triggered lap pair a...");
			lapman.doLapPair_A();
		}
		//"B"
		if(other.gameObject.tag == "trigger_lapPair_B")
		{
			print("player triggered lap pair b...");
			lapman.doLapPair_B();
		}
	}

	public virtual void Main()
	{
		
	}
	
	
}
/// <summary>
/// Pairs an energy emitter with the real-time second it was collected, so UpdateRespawns can tell
/// when to show it again.
/// </summary>
[System.Serializable]
public class RespawnOrder_energy
{
	public float timestamp_used = default(float);

	public ParticleEmitter obj = default(ParticleEmitter);

	public RespawnOrder_energy(float _timestamp, ParticleEmitter _obj)
	{
		timestamp_used = _timestamp;
		obj = (ParticleEmitter) _obj;
	}
}

//controlls ship-based trigger events that occur when the player pickups energy
[System.Serializable]
public class Trigger_Pickup_Energy : MonoBehaviour
{
	/// <summary>
	/// Pending respawn orders, in pickup order: push appends one on each collection, and
	/// UpdateRespawns removes it once its delay has passed.
	/// </summary>
	public UnityScript.Lang.Array aRespawns = (UnityScript.Lang.Array) new object[0];

	/// <summary>
	/// Seconds of real time a collected pickup stays hidden before it can be taken again.
	/// </summary>
	public float timeRespawn = 10f;

	public ParticleEmitter emitter = default(ParticleEmitter);

	public Trigger_Pickup_Energy()
	{
		aRespawns = (UnityScript.Lang.Array) new object[0];
		timeRespawn = 10f;
	}

	public  virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			print("player triggered energy pickup...");
			// A hidden renderer means this pickup was already taken and is waiting to respawn, so
			// repeat hits in that window give nothing and queue no second order.
			if (emitter.renderer.enabled == false){return;}
			// The energy effect applies only if the player object has an EffectComponent; without
			// one, the pickup still plays its sound, hides and respawns.
			if (other.GetComponent(typeof(EffectComponent)) != null){((other.GetComponent(typeof(EffectComponent))) as EffectComponent).effect_pickup_energy();}
			//tutorial management: set a flag the TutorialManager uses to turn off the prompt for collecting energy pickup
			TutorialManager[] atm = UnityEngine.Object.FindObjectsOfType(typeof(TutorialManager)) as TutorialManager[];
			// Sets the flag on every TutorialManager in the scene; when there is none, the array
			// is empty and nothing happens.
			foreach (TutorialManager tm in atm) {
			   tm.gotEnergy_S10 = true;
			}
			//sound effects also managed in the ship component... 
			(other.gameObject.GetComponent(typeof(ShipControls)) as ShipControls).playSound_Pickup();
            
			//disable this EffectEmmiter which controls the particle effect...
			emitter.renderer.enabled = false;
			// Time.realtimeSinceStartup ignores Time.timeScale, so the respawn delay runs in
			// wall-clock seconds even while the game is slowed or paused.
			aRespawns.push(new RespawnOrder_energy((Time.realtimeSinceStartup), emitter));

		}
	}

	/// <summary>
	/// Checks the respawn queue once per frame, so a pickup reappears on the first frame after its
	/// delay rather than at an exact moment.
	/// </summary>
	public virtual void Update()
	{
		UpdateRespawns();
	}

	public virtual void UpdateRespawns()
	{
		float dif = 0f;
		for (int i = 0; i < aRespawns.length; i++)
		{
			// Elapsed real time since this order's pickup; for example, an order taken at 42.0 and
			// checked at 52.5 gives 10.5.
			dif = (Time.realtimeSinceStartup) - global::Boo.Lang.Runtime.RuntimeServices.UnboxSingle(((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(aRespawns[i], "timestamp_used"))));
			// The comparison is strict. With timeRespawn 10, an order stamped 42.0 respawns on the
			// first frame after 52.0, not at exactly 52.0.
			if (dif > timeRespawn)
			{
				// Showing the renderer again makes the pickup collectible once more, because
				// OnTriggerEnter tests this same flag.
				global::Boo.Lang.Runtime.RuntimeServices.SetProperty((((((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(aRespawns[i], "obj"))), "renderer")))))), "enabled", true);
				global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(aRespawns[i], "obj"))), "renderer", (((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(aRespawns[i], "obj"))), "renderer"))))), new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(aRespawns[i], "obj", ((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(aRespawns[i], "obj")))) });
				(aRespawns).splice(i, 1, new object[0]);
			}
		}
	}

	public virtual void Main()
	{
		
	}
	
	
}
[System.Serializable]
public class RespawnOrder_point
{
	public float timestamp_used = default(float);

	public ParticleEmitter obj = default(ParticleEmitter);

	public RespawnOrder_point(float _timestamp, ParticleEmitter _obj)
	{
		timestamp_used = _timestamp;
		obj = (ParticleEmitter) _obj;
	}
}

//controlls ship-based trigger events that occur when the player pickups point (white)
[System.Serializable]
public class Trigger_Pickup_Point : MonoBehaviour
{
	/// <summary>
	/// Score passed to EffectComponent.givePlayerScore on each collection, 300 by default.
	/// </summary>
	public float score_worth = 300f;

	public UnityScript.Lang.Array aRespawns = (UnityScript.Lang.Array) new object[0];

	public float timeRespawn = 10f;

	public ParticleEmitter emitter = default(ParticleEmitter);

	public Trigger_Pickup_Point()
	{
		score_worth = 300f;
		aRespawns = (UnityScript.Lang.Array) new object[0];
		timeRespawn = 10f;
	}

	public  virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			print("player triggered point pickup...");
			if (emitter.renderer.enabled == false){return;}
			if (other.GetComponent(typeof(EffectComponent)) != null){((other.GetComponent(typeof(EffectComponent))) as EffectComponent).givePlayerScore(score_worth);}
			//tutorial management: count the point pickups the TutorialManager uses for its strafing prompt
			TutorialManager[] atm = UnityEngine.Object.FindObjectsOfType(typeof(TutorialManager)) as TutorialManager[];
			foreach (TutorialManager tm in atm) {
			   // Each collection adds one to caughtStrafePoints on every TutorialManager, so two
			   // managers would each count the same pickup.
			   tm.caughtStrafePoints = tm.caughtStrafePoints + 1;
			}
			//sound effects also managed in the ship component... 
			(other.gameObject.GetComponent(typeof(ShipControls)) as ShipControls).playSound_Pickup();
            
			//disable this EffectEmmiter which controls the particle effect...
			emitter.renderer.enabled = false;
			aRespawns.push(new RespawnOrder_point((Time.realtimeSinceStartup), emitter));

		}
	}

	public virtual void Update()
	{
		UpdateRespawns();
	}

	/// <summary>
	/// Uses the same rule as the energy pickup: an order stamped t re-enables its emitter on the
	/// first frame where now minus t exceeds timeRespawn, and is then removed from the list.
	/// </summary>
	public virtual void UpdateRespawns()
	{
		float dif = 0f;
		for (int i = 0; i < aRespawns.length; i++)
		{
			dif = (Time.realtimeSinceStartup) - global::Boo.Lang.Runtime.RuntimeServices.UnboxSingle(((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(aRespawns[i], "timestamp_used"))));
			if (dif > timeRespawn)
			{
				global::Boo.Lang.Runtime.RuntimeServices.SetProperty((((((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(aRespawns[i], "obj"))), "renderer")))))), "enabled", true);
				global::UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new global::UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(aRespawns[i], "obj"))), "renderer", (((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(aRespawns[i], "obj"))), "renderer"))))), new global::UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(aRespawns[i], "obj", ((global::UnityScript.Lang.UnityRuntimeServices.GetProperty(aRespawns[i], "obj")))) });
				(aRespawns).splice(i, 1, new object[0]);
			}
		}
	}

	public virtual void Main()
	{
		
	}
	
	
}
/// <summary>
/// Teleports the player to marker_ToPortal, switches the ship to fly movement, stops it, and can
/// set its heading.
/// </summary>
[System.Serializable]
public class Trigger_ToPortal_Component : MonoBehaviour
{
	private int mode_hover = 0;

	private int mode_fly = 1;

	public Transform marker_ToPortal = default(Transform);

	public Transform player = default(Transform);

	private ShipControls shipControlsComponent = default(ShipControls);

	public bool useSpawnDirection = false;

	/// <summary>
	/// Direction the ship faces after the teleport; it is used only when useSpawnDirection is true.
	/// </summary>
	public Vector3 spawn_direction = default(Vector3);

	public Trigger_ToPortal_Component()
	{
		mode_fly = 1;
	}

	public  virtual void Awake()
	{
		do_init_components();
	}

	public virtual void do_init_components()
	{
		// Caches ShipControls from this object during Awake, but handle_triggerEvent works on the
		// ship passed to it.
		shipControlsComponent = (((gameObject.GetComponent(typeof(ShipControls))) as ShipControls));
	}

	public virtual void handle_triggerEvent(Collider other, ShipControls ship)
	{
		//check if the ship colliding with this is the player (this object also gets used by the bicyclist,
		//	who would otherwise count as a portal teleport, too.
		if(other.gameObject.tag == "Player") return;
		// Runs only for colliders tagged "trigger_ToPortal"; the move to the marker comes before
		// the switch to fly mode.
		if(other.gameObject.tag == "trigger_ToPortal")
		{
			print("player triggered portal teleport...");
			player.position = (marker_ToPortal.position);	
			ship.assign_move_mode_fly();
			print("ship move mode: "+ship.move_mode);
			
			(((GetComponent(typeof(Move_Ship_Fly_Component))) as Move_Ship_Fly_Component)).velocity = 0;
			// Velocity on this object's Move_Ship_Fly_Component is set to zero just before, so the
			// ship arrives at rest. The ship is then turned to face spawn_direction, with its
			// current up vector as the up reference for LookRotation.
			if(useSpawnDirection==true) {
				Vector3 temp_up = ((((GetComponent(typeof(Move_Ship_Fly_Component))) as Move_Ship_Fly_Component)).transform.up);	//lookrotation() needs a vector3 up argument
				(((GetComponent(typeof(Move_Ship_Fly_Component))) as Move_Ship_Fly_Component)).transform.rotation = Quaternion.LookRotation(spawn_direction, temp_up);
			}
		}
	}

	public virtual void Main()
	{
		
	}


}
/// <summary>
/// Teleports the player back onto the track at marker_ToTrack, switches the ship to hover movement,
/// and restarts the lap when lap pairs are not in use.
/// </summary>
[System.Serializable]
public class Trigger_ToTrack_Component : MonoBehaviour
{
	private int mode_hover = 0;

	private int mode_fly = 1;

	public Transform marker_ToTrack = default(Transform);

	public Transform player = default(Transform);

	private ShipControls shipControlsComponent = default(ShipControls);

	public Trigger_ToTrack_Component()
	{
		mode_fly = 1;
	}

	public  virtual void Awake()
	{
		do_init_components();
	}

	public virtual void do_init_components()
	{
		shipControlsComponent = (((gameObject.GetComponent(typeof(ShipControls))) as ShipControls));
	}

	public virtual void handle_triggerEvent(Collider other, ShipControls ship)
	{
		//check if the ship colliding with this marker is the player
		//	or maybe the bicyclist (in the tron track)
		if(other.gameObject.tag == "Player") return;
		if(other.gameObject.tag == "trigger_ToTrack")
		{
			print("player triggered track teleport...");
			//(ship spawn marker) check if this object has any child objects designed to control 
			//its own orientation (such as directionSpawn component
			Component[] aux_go; 
			// GetComponentsInChildren includes the marker's own Transform, so the marker itself
			// counts if it is tagged "spawnDirection". When several objects match, the last one
			// visited sets the rotation.
			aux_go = other.gameObject.GetComponentsInChildren(typeof(Transform));
			foreach (Transform ctag in aux_go)
			{
				if(ctag.gameObject.tag == "spawnDirection")
				{
					// Euler angles of the child's rotation relative to its parent, stored as the
					// hover component's starting_rotation before the mode switch below.
					Vector3 custom_direction = ctag.localRotation.eulerAngles;
					Debug.Log("child direction : "+ custom_direction);
					((GetComponent(typeof(Move_Ship_Hover_Component))) as Move_Ship_Hover_Component).starting_rotation = custom_direction;
				}
			}
			player.position = (marker_ToTrack.position);	
			ship.assign_move_mode_hover();
			print("ship move mode: "+ship.move_mode);
			// Laps restart here only on tracks without lap pairs. With usesLapPair true, lap
			// counting is left to the lap-pair markers. The LapManager is looked up on this
			// object, and EndLap runs before StartLap.
			if (((GetComponent(typeof(LapManager))) as LapManager).usesLapPair == false)
			{
				((GetComponent(typeof(LapManager))) as LapManager).EndLap();	
				((GetComponent(typeof(LapManager))) as LapManager).StartLap();
			}
		}
	}

	public virtual void Main()
	{
		
	}
	
	
}
/// <summary>
/// Turns tutorial marker collisions into flags on every TutorialManager, and does so only while
/// usingTut is enabled.
/// </summary>
[System.Serializable]
public class Trigger_Tutorial : MonoBehaviour
{
	//enable calling handle_triggerEvent from input override
	public bool usingTut = false;

	public Trigger_Tutorial()
	{
		
	}

	public virtual void handle_triggerEvent(Collider other)
	{
		//this is overriden in the interactormultiplexer forwarder class for ship collision (player native)
		//and for bicyclist, if the level uses bicyclist
		if(usingTut==false){return;}
		if(other.gameObject.tag == "Player") return;
		// This logs for any collider that passed the checks above, before its tag is matched.
		print("player triggered tut...");
		TutorialManager[] atm;
		// Each marker tag sets one flag on all TutorialManagers. An object has a single tag, so at
		// most one branch runs per call.
		if(other.gameObject.tag == "trigger_tutS5")
		{
			print("player triggered trigger_tutS5...");
			atm = UnityEngine.Object.FindObjectsOfType(typeof(TutorialManager)) as TutorialManager[];
			foreach (TutorialManager tm in atm) {
			   tm.didTriggerS5 = true;
			}
		}
		if(other.gameObject.tag == "trigger_tutS6")
		{
			print("player triggered trigger_tutS6...");
			atm = UnityEngine.Object.FindObjectsOfType(typeof(TutorialManager)) as TutorialManager[];
			foreach (TutorialManager tm in atm) {
			   tm.didTriggerS6 = true;
			}
		}
		if(other.gameObject.tag == "trigger_tutS7")
		{
			print("player triggered trigger_tutS7...");
			atm = UnityEngine.Object.FindObjectsOfType(typeof(TutorialManager)) as TutorialManager[];
			foreach (TutorialManager tm in atm) {
			   tm.didTriggerS7 = true;
			}
		}
	}

	public virtual void Main()
	{
		
	}
}
/// <summary>
/// Shared enums for bars, buttons, effects, graphics level, portraits, racers, stages and ship
/// movement; emove_mode lists HOVER before FLY.
/// </summary>
[System.Serializable] public enum BarType { TIME, ENERGY, VELOCITY, COOLDOWN, NONE}
[System.Serializable] public enum ButtonType {START, RETURN_TO_MENU, QUIT, STAGE, SPACE, ISLAND, ABOUT, SETTINGS, REPLAY, GRAPHICS, NONE, TUTORIAL, FINISH}
[System.Serializable] public enum EffectState {NORMAL, BOOST, SHIELD}
[System.Serializable] public enum GraphicsLevel {LOW, HIGH}
[System.Serializable] public enum PortraitCategory {NONE, NORMAL, HAPPY, WORRIED, ANGRY, BSOD, FINALHAPPY}
[System.Serializable] public enum RacerCategory {MONKEY, DOG, CAT, BADGER, PLAYER}
[System.Serializable] public enum StageCategory {ISLAND, SPACE, TUTORIAL, NONE}
[System.Serializable] public enum ehitObstructionSource {FRONT, BACK, LEFT, RIGHT}
[System.Serializable] public enum emove_mode {HOVER, FLY}
[System.Serializable] public enum erock_axis {FORWARD, RIGHT, UP}
[System.Serializable] public enum erocking {LEFTRIGHT, RIGHTLEFT, FRONTBACK, BACKFRONT, NORMAL}
[System.Serializable] public enum evelocity_direction {FORWARD, REVERSE}
