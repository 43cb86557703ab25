/*
 * Drives a hovering racer through its per-frame movement, with hover_move as the entry point. It
 * updates the hit cooldown, then, while controls are unlocked, casts a ray downward to align with
 * the track, computes velocity, translates and turns; while locked it keeps coasting forward until
 * the explosion. findDirection stores the raycast result in the shared hit field, which translate
 * and decay_hover later read to measure hover distance, so it must run first in a frame. Boost,
 * shield and bump reactions call sibling components fetched with GetComponent. Leaving the track
 * hands the ship to rigidbody gravity and starts a countdown that ends in doBoomBap.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class Move_Ship_Hover_Component : MonoBehaviour {
	/// <summary>
	/// Multiplier on every acceleration term in the velocity methods, so raising it scales how fast
	/// velocity climbs but not topSpeed.
	/// </summary>
	public float movespeed = 50;
	public float turnSpeed = 1;
	Vector3 movement;
	public Transform target_track;
	public float turnLookat_distance = 4;
	Ray lookRay_forward;
	Ray turnRay_left;
	Ray turnRay_right;
	/// <summary>
	/// Reset to 0 at the start of each findDirection and set to 1 only when the downward ray lands
	/// on a collider tagged race_track.
	/// </summary>
	int trackHit =  0;
	Quaternion fromRotation;
	Quaternion toRotation;
	Vector3 targetNormal;
	/// <summary>
	/// Written by findDirection and read afterwards by translate and decay_hover as the ground
	/// point to measure hover distance from.
	/// </summary>
	RaycastHit hit;
	float weight = 1;
	float range = 100;
	public float min_hover_dist = 3;
	public float max_hover_dist = 8;
	/// <summary>
	/// Height above the hit point along the blended up vector at which findDirection places the
	/// ship; translate and decay_hover keep it between min_hover_dist and max_hover_dist.
	/// </summary>
	float hover_dist =  8;
	float hover_dist_tmp = 8;

	public float hoverTilt = 2;
	public float decay_amt = 0.08f;

	public float strafespeed = .3f;
	public float hoverAdjustSpeed = 5;

	// acceleration control
	// source: http://answers.unity3d.com/questions/1204946/input-torque-variations-between-mouse-and-keyboard.html
	float maxBreak = -0.1f;
	/// <summary>
	/// Input is clamped to [maxBreak, maxAccel], so pulling the accelerator back brakes at most a
	/// tenth as hard as full throttle accelerates.
	/// </summary>
	float maxAccel = 1.0f; // full controller acceleration available

	// paddle control
	public float turnPaddleSpeed = 1;
	float maxRotateTo_vertical = 1;
	float maxRotateTo_horizontal = 1;
	Vector3 rotateTo;
	float rotateAmt;
	public Vector3 prevOrientation;

	// linear motion
	public float topSpeed = 2;
	/// <summary>
	/// Bottom rate applies while velocity is at most half of topSpeed, top rate above that. With
	/// movespeed 50, full throttle and a 0.02 s frame: below half, 0.2*0.02*50 = 0.2 plus friction
	/// -0.016 gives +0.184 per frame; above half, 0.08*0.02*50 = 0.08 minus 0.016 gives +0.064.
	/// </summary>
	float acceleration_bottom = 0.2f;
	float acceleration_top = 0.08f;
	float friction = -0.8f;
	public float velocity = 0;
	#region ui velocity
	public float ui_velocity = 0;
	public bool zero_out_uivel = false;
	float ui_acceleration_bottom = 0.05f;
	float ui_acceleration_top= 0.02f;
	float ui_friction = -0.8f;
	#endregion

	// boost component
	public float boostScale = 1.3f;
	#region ui_boost
	public float ui_boostScale = 1.0f;
	#endregion
	public float boostValue = 0;
	public float boostRate = .8f;
	public bool boosting = false;
	public bool warpBoosting = false;
	/// <summary>
	/// -1 means no boost interval is being timed; otherwise it holds the real time at which the
	/// current boost started.
	/// </summary>
	float score_timestamp_boost = -1;

	// remanant...
	public Vector3 starting_rotation =  new Vector3(0, 0, 0);

	public Transform turningPaddle;

	// energy control
	// store called amount in an "energy_storage"
	public float energy_amount = 0;
	public float max_energy = 100;
	public float energy_decay_boost = 0.07f;
	public float energy_decay_shield = 1.0f;
	#region bars
	public float BarMaxNormal;
	public float BarMaxBoost;
	public float BarMax;
	#endregion

	// collision control
	bool isHitCoolingDown = false;
	float timestamp_HitCoolDown = 0;
	public float duration_hitCooldown;
	public float hitVelocity_frontback = 35;
	public float hitVelocity_leftright = 15f;
	public evelocity_direction velocityDirection = evelocity_direction.FORWARD;
	public bool isFallingOffTrack = false;
	float timestamp_explode = 0;
	public float time_to_explode;
	public bool didBoom = false;

	// locking the controls
	public bool lockControls = false;
	public bool lockPaddle = false;
	public bool lockedThrust = false;
	public bool lockedTurn = false;
	public bool lockedHover = false;
	public bool killVelocity = false;
	public bool lockPlayerControls = false;
	public bool fellOffStage =  false;


	// used to restore youre local scale at the end of the game.
	public Vector3 lscale;
    // used for incremenrting the tutorial
    public TutorialManager tutMan;

	public bool doSimulateKey_U = false;

	
	public virtual void do_start_hover() {
		Debug.Log("Start Hover...");
		Debug.Log("hover start rot: " + starting_rotation);
		transform.rotation = Quaternion.Euler(starting_rotation);
		transform.localScale = lscale;
		velocity = 0;
		boostValue = 0;

        if (!GetComponent<LapManager>().finishedRace) {
            lockControls = false;
            lockedHover = false;
        }		
		transform.rigidbody.useGravity = false;
		transform.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		score_timestamp_boost = -1;
		GetComponent<ShootingManager>().bulletVelocity = 3;
	}

	public virtual void setEnergy_full() { energy_amount = 100; }
	public virtual void setEnergy_none() { energy_amount = 0; }
	/// <summary>
	/// Energy falls only while boosting and has no lower bound here; check_doBoost treats any value
	/// of zero or less as empty.
	/// </summary>
	public virtual void decrementEnergy_Boost() {
		if (boosting) {
			energy_amount -= energy_decay_boost; 
		}
	}
	
	public virtual void decrementEnergy_Shield() { energy_amount -= energy_decay_shield; }

	#region bars
	public virtual void setBarMax_Normal() {
		BarMax = BarMaxNormal;
	}
	
	public virtual void setBarMax_Boost() {
		// Linear blend between the two maxima by boostValue: with BarMaxNormal 100, BarMaxBoost
		// 150 and boostValue 0.5, BarMax becomes 125.
		BarMax = BarMaxBoost * boostValue + BarMaxNormal * (1 - boostValue);
	}
	#endregion

	#region effects
	/// <summary>
	/// Starts the shield only if energy remains and the shield is not already active, so holding
	/// the button does not restart the effect every frame.
	/// </summary>
	public virtual void check_doShield() {
		if (Input.GetAxis("Shield") != 0) { // defend
			EffectComponent effectfacade = (EffectComponent)GetComponent(typeof(EffectComponent));
			if ((energy_amount > 0) && (effectfacade.estate != EffectState.SHIELD)) {
				GetComponent<EffectComponent>().effect_start_shield();
			}
		}
	}

	/// <summary>
	/// Boost start time is recorded only on the frame boosting turns on. When energy runs out or
	/// the button is released, the elapsed time is passed to ScoreManager and the timestamp goes
	/// back to -1.
	/// </summary>
	public virtual void check_doBoost() {
		if (Input.GetAxis("Fire2") != 0  || doSimulateKey_U) { // boost!
			if (energy_amount > 0) {
				if (!boosting) {
					score_timestamp_boost = Time.realtimeSinceStartup;
				}
				boosting = true;
				GetComponent<EffectComponent>().effect_do_boost();
				
			} else {
				if (boosting) { // if we kill due to lack of power
					(GetComponent(typeof(ScoreManager)) as ScoreManager).add_timeBoostLap(Time.realtimeSinceStartup - score_timestamp_boost);
					score_timestamp_boost = -1;
					GetComponent<EffectComponent>().end_boost();
				}
				boosting = false;
			}
		} else { 
			// The timestamp check keeps the same interval from being credited twice once it has
			// been reset.
			if ((boosting) && (score_timestamp_boost > -1)) { // if we kill due to user control
				(GetComponent(typeof(ScoreManager)) as ScoreManager).add_timeBoostLap(Time.realtimeSinceStartup - score_timestamp_boost);
				score_timestamp_boost = -1;
			}
			boosting = false; 
			GetComponent<EffectComponent>().end_boost();
		}
	}
	#endregion

	#region bump
	/// <summary>
	/// Keys J, K, N and M each start a rocking motion, but only while rockState is NORMAL, so a
	/// rock already playing is not restarted.
	/// </summary>
	public virtual void dbg_check_doRock () {
		Ship_Bump bf = (Ship_Bump)GetComponent(typeof(Ship_Bump)) ;
		if (Input.GetKey (KeyCode.J)) { // left right
			Debug.Log("Player Requested Rocking");
			if (bf.rockState == erocking.NORMAL) {
				GetComponent<Ship_Bump>().start_rock_leftRight();
			}
		}
		
		if (Input.GetKey (KeyCode.K)) { // right left
			Debug.Log("Player Requested Rocking");
			if (bf.rockState == erocking.NORMAL) {
				GetComponent<Ship_Bump>().start_rock_rightLeft();
			}
		}
		
		if (Input.GetKey (KeyCode.N)) { // front back
			Debug.Log("Player Requested Rocking");
			if (bf.rockState == erocking.NORMAL) {
				GetComponent<Ship_Bump>().start_rock_frontBack();
			}
		}
		

		if (Input.GetKey (KeyCode.M)) { // back front
			Debug.Log("Player Requested Rocking");
			if (bf.rockState == erocking.NORMAL) {
				GetComponent<Ship_Bump>().start_rock_backFront();
			}
		}
	}
	#endregion
	
	#region lock
	public virtual void doLockControls(bool val) { lockControls = val; }
	public virtual void doLockPaddle(bool val) { lockPaddle = val; }
	public virtual bool isLockControls() { return lockControls; }
	public virtual bool isLockPaddle() { return lockPaddle; }
	#endregion

	#region hitdetect
	/// <summary>
	/// Marks the start of the cooldown and dispatches the side-specific reaction; any source other
	/// than FRONT, BACK or LEFT is handled as a right-side hit.
	/// </summary>
	public virtual void setHitCoolDown (ehitObstructionSource src) {
		isHitCoolingDown = true;
		timestamp_HitCoolDown = Time.realtimeSinceStartup;
		if (src == ehitObstructionSource.FRONT) { hitObstruction_Front(); }
		else if (src == ehitObstructionSource.BACK) { hitObstruction_Back(); }
		else if (src == ehitObstructionSource.LEFT) { hitObstruction_Left(); }
		else { hitObstruction_Right(); }
	}
	
	/// <summary>
	/// find_velocity skips all kinematics while cooling down, so the knockback velocity set by a
	/// hit persists until duration_hitCooldown has elapsed; direction then returns to forward.
	/// </summary>
	public virtual void UpdateHitCooldown () {
		if (isHitCoolingDown) {
			if ((Time.realtimeSinceStartup - timestamp_HitCoolDown) >= duration_hitCooldown) {
				isHitCoolingDown = false;
				setVelocityDirection_Forward();
				if (velocityDirection == evelocity_direction.REVERSE) { setVelocityDirection_Forward(); }
			}
		}
	}
	
	public virtual void setVelocityDirection_Forward() { velocityDirection = evelocity_direction.FORWARD; }
	public virtual void setVelocityDirection_Backward() { velocityDirection = evelocity_direction.REVERSE; }

	public virtual void hitObstruction_Front() {
		GetComponent<Ship_Bump>().start_rock_frontBack();
		setVelocityDirection_Backward();
        // Velocity is a per-frame distance, so at a 0.02 s frame this sets it to -0.5, moving the
        // ship half a unit backward each frame during the cooldown.
        velocity = -(Time.deltaTime * 25.0f);
	}
	
	public virtual void hitObstruction_Back() {
		GetComponent<Ship_Bump>().start_rock_backFront();
        velocity += Time.deltaTime * 25.0f;
	}
	
	public virtual void hitObstruction_Left() {
		GetComponent<Ship_Bump>().start_rock_leftRight();
		
        // A single sideways shove of 25 units per second times the frame time, applied along the
        // ship's right axis in world space.
        movement = ((transform.right * Time.deltaTime) * 25.0f);
		transform.Translate(movement, Space.World);
	}
	
	public virtual void hitObstruction_Right() {
		GetComponent<Ship_Bump>().start_rock_rightLeft();
		
        movement = (((-transform.right) * Time.deltaTime) * 25.0f);
		transform.Translate(movement, Space.World);
	}
	#endregion
	
	/// <summary>
	/// Yaws the ship about its own up axis at a rate of input times turnSpeed per second; the
	/// remaining lines only draw debug rays.
	/// </summary>
	public virtual void turn() {
        // Get Horizontal Input
        float hinput = Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);
        // Turn Ship
        transform.RotateAround(transform.up, ((hinput * turnSpeed) * Time.deltaTime));
        // Rotate Attached Paddle
        Debug.DrawRay(turningPaddle.position, turningPaddle.forward * 10, Color.green);
        Debug.DrawRay(turningPaddle.position, turningPaddle.right * 5, Color.green);
        Debug.DrawRay(turningPaddle.position, turningPaddle.up * 5, Color.green);
        // Mark the Ship
        Debug.DrawRay(transform.position, transform.forward * 10, Color.white);
        Debug.DrawRay(transform.position, transform.right * 5, Color.white);
        Debug.DrawRay(transform.position, transform.up * 5, Color.white);
	}
	
	public virtual void turnPaddle () {
		// Each frame the paddle rotates a fraction turnPaddleSpeed*3.5*deltaTime of the way toward
		// the ship's rotation, so it trails behind the turn, while its position snaps to the ship.
		turningPaddle.rotation = Quaternion.Slerp(turningPaddle.rotation, transform.rotation, turnPaddleSpeed * 3.5f * Time.deltaTime);
		turningPaddle.position = transform.position;
	}
	
	// main direction-finding method on hover-board object
    #region derp
	public virtual void findDirection() {
		// Casts down up to range units. On a track hit, the up vector is blended toward the
		// surface normal by deltaTime*5 per frame and the ship is placed hover_dist above the hit
		// point; Slerp with t 1.0 puts it exactly at movePoint.
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Vector3 down = transform.TransformDirection(Vector3.down);
		Vector3 up = transform.TransformDirection(Vector3.up);
		down = down.normalized;
		up = up.normalized;
		
		trackHit = 0;
		Debug.DrawRay(transform.position, down * range, Color.red);
		if (Physics.Raycast(transform.position, down, out hit, range)) {
			if (hit.collider.gameObject.tag == "race_track") {
				trackHit = 1;
				Debug.DrawRay(hit.point, hit.normal, Color.white);
				if (forward != Vector3.zero) { 
					Vector3 lerpAbout = Vector3.Slerp (transform.up,  hit.normal, Time.deltaTime * 5.0f);
					// Rebuilds forward perpendicular to the new up while keeping the current
					// right: with up (0,1,0) and right (1,0,0), -Cross gives (0,0,1).
					Vector3 derp = -Vector3.Cross(lerpAbout, transform.right);
					
					Vector3 movePoint = hit.point + (lerpAbout * hover_dist);
                    transform.position = Vector3.Slerp(transform.position, movePoint, 1.0f);
					transform.rotation = Quaternion.LookRotation(derp, lerpAbout);
				}
			}
		} else {
			// Only a complete miss reaches here; a hit on an untagged collider changes nothing.
			// The first miss runs doFellOffStage once, and isFallingOffTrack stays set afterwards.
			if (!isFallingOffTrack) {
				isFallingOffTrack = true;
				doFellOffStage();
			}
			
			// only lock controls if this is the second thing thats happened after fellOffStage activates
			if (isFallingOffTrack) {
				doLockControls(true);
				doLockPaddle(true);
			}

		}
		
		prevOrientation = transform.rotation.eulerAngles;
	}

    #endregion
	
	
	// primary translation method on hover board object
	public virtual void translate() {
		// The Strafe axis takes priority; when it reads zero, half the Horizontal axis is used
		// instead. Movement is not scaled by frame time, so at full turn input the ship slides
		// 0.5*0.3 = 0.15 units per frame.
		float thrust_strafe = Input.GetAxis("Strafe");
		float thrust_turning = Input.GetAxis("Horizontal") * 0.5f;

		float thrust = thrust_strafe;
		if (thrust_strafe == 0) { thrust = Mathf.Clamp(thrust_turning, -1, 1); }

		movement = (transform.right * strafespeed) * thrust;
		transform.Translate (movement, Space.World);
		
		// determine hover...
		if (!lockedHover) {
			movement = ((transform.up * Input.GetAxis("HoverLift")) * Time.deltaTime) * hoverAdjustSpeed;
			// A lift step is kept only if the resulting distance to the ground point stays within
			// the hover limits; otherwise the ship does not move and hover_dist is unchanged.
			hover_dist_tmp = Vector3.Distance(hit.point, transform.position + movement);
			if ((hover_dist_tmp >= min_hover_dist) && (hover_dist_tmp <= max_hover_dist)) {
				hover_dist = hover_dist_tmp;
				transform.Translate(movement, Space.World);
			}
			decay_hover ();
		}
		
		if (!lockedThrust) {
			// Velocity is applied as a distance per frame, not per second.
			movement = transform.forward * velocity;
			transform.Translate (movement, Space.World);
		}
        Debug.DrawRay(transform.position, transform.forward, Color.white);
	}
	
	/// <summary>
	/// While lift is not pressed, the ship sinks decay_amt per frame, unscaled by frame time, as
	/// long as it stays at or above min_hover_dist: for example, 8 becomes 7.92.
	/// </summary>
	public virtual void decay_hover() {
		// hover decay might not play well with linear control...
		if ((Input.GetAxis("HoverLift")) <= 0) {
			float tmp_dist = Vector3.Distance(hit.point, transform.position);
			if ((tmp_dist - decay_amt) >= min_hover_dist) {
				hover_dist = tmp_dist - decay_amt;
				transform.Translate (-transform.up * decay_amt, Space.World);
			}
		}
	}
	
	#region velocity
	/// <summary>
	/// The boost path is chosen whenever boostValue is positive or warpBoosting is set; neither
	/// path runs during a hit cooldown.
	/// </summary>
	public virtual void find_velocity() {
		if (!isHitCoolingDown) {
			if ((boostValue > 0) || (warpBoosting)) {
				velocity_kinematics_boost();
			} else {
				velocity_kinematics();
			}
		}
	}

	public virtual void velocity_kinematics() { // linear control

		// In the forward case, velocity and ui_velocity are integrated with the same throttle but
		// separate rates, each clamped to [0, topSpeed].
		if (velocityDirection == evelocity_direction.FORWARD) {
			
			#region normal vel
			// if not half way there yet
			if ((velocity / topSpeed) <= 0.5f) {
				velocity += ((acceleration_bottom * Time.deltaTime) * this.movespeed) * Mathf.Clamp(Input.GetAxis("Accelerate"), maxBreak, maxAccel);
				velocity += friction * Time.deltaTime;
				velocity = Mathf.Clamp(velocity, 0, topSpeed);
			} else { // else if we are halfway there we use the graduated scale
				velocity += (acceleration_top * Time.deltaTime) * this.movespeed * Mathf.Clamp(Input.GetAxis("Accelerate"), maxBreak, maxAccel);
				velocity += friction * Time.deltaTime;
				velocity = Mathf.Clamp(velocity, 0, topSpeed);
			}
			#endregion

			#region ui_velocity
			if ((ui_velocity / topSpeed) <= 0.5f) {
				ui_velocity += ((ui_acceleration_bottom * Time.deltaTime) * this.movespeed) * Mathf.Clamp(Input.GetAxis("Accelerate"), maxBreak, maxAccel);
				ui_velocity += ui_friction * Time.deltaTime;
				ui_velocity = Mathf.Clamp(ui_velocity, 0, topSpeed);
			} else {
				ui_velocity += (ui_acceleration_top * Time.deltaTime) * this.movespeed * Mathf.Clamp(Input.GetAxis("Accelerate"), maxBreak, maxAccel);
				ui_velocity += ui_friction * Time.deltaTime;
				ui_velocity = Mathf.Clamp(ui_velocity, 0, topSpeed);
			}
			#endregion
	
		} else { // no additional scale, revert to walk speed
			// While reversing, the signs are flipped: throttle drives velocity further negative,
			// and subtracting the negative friction pulls it back toward zero, within [-topSpeed,
			// 0].
			velocity -= (acceleration_bottom * Time.deltaTime) * this.movespeed * Mathf.Clamp(Input.GetAxis("Accelerate"), maxBreak, maxAccel);
			velocity -= friction * Time.deltaTime;
			velocity = Mathf.Clamp(velocity, -topSpeed, 0);
			
			#region ui_velocity
			ui_velocity = 0;
			#endregion
		}
	}
	
	/// <summary>
	/// With no accelerator input while boost is active and moving forward, full throttle is
	/// assumed, so boosting keeps the ship accelerating on its own.
	/// </summary>
	public virtual void velocity_kinematics_boost() { // linear control
		// the lift code specifically runs in "decay_hover"
		// so we only need to modify state if we are pressing up or down	 
		
		// determine acceleration criteria
		float accelAxis = Input.GetAxis("Accelerate");
		// allow implicit acceleration if player is not controlling
		if ((accelAxis == 0) && (boostValue > 0) && (velocityDirection == evelocity_direction.FORWARD)) { accelAxis = maxAccel; }

		// define the non-boosted velocity characteristics //
		if ((velocity / topSpeed) <= 0.5f) {
			velocity += ((acceleration_bottom * Time.deltaTime) * this.movespeed) * Mathf.Clamp(accelAxis, maxBreak, maxAccel);
			velocity += friction * Time.deltaTime;
			velocity = Mathf.Clamp(velocity, 0, topSpeed);
		} else {
			velocity += (acceleration_top * Time.deltaTime) * this.movespeed * Mathf.Clamp(accelAxis, maxBreak, maxAccel);
			velocity += friction * Time.deltaTime;
			velocity = Mathf.Clamp(velocity, 0, topSpeed);
		}
		
		#region ui_velocity
		if ((ui_velocity / topSpeed) <= 0.5f) {
			ui_velocity += ((ui_acceleration_bottom * Time.deltaTime) * this.movespeed) * Mathf.Clamp(accelAxis, maxBreak, maxAccel);
			ui_velocity += ui_friction * Time.deltaTime;
			ui_velocity = Mathf.Clamp(ui_velocity, 0, topSpeed);
		} else {
			ui_velocity += (ui_acceleration_top * Time.deltaTime) * this.movespeed * Mathf.Clamp(accelAxis, maxBreak, maxAccel);
			ui_velocity += ui_friction * Time.deltaTime;
			ui_velocity = Mathf.Clamp(ui_velocity, 0, topSpeed);
		}
		#endregion
				
		// determine velocity characteristics if boost is enabled (we are calculating for boost characteristics...
		velocity *= (1.0f - boostValue) + (boostScale * boostValue);
		#region ui_velocity
		// The factor blends from 1 toward the scale by boostValue. With boostValue 1 and
		// boostScale 1.3, velocity clamped at topSpeed 2 becomes 2.6; the next frame clamps it
		// back to 2 before scaling again, so it holds at 2.6. ui_boostScale 1.0 leaves ui_velocity
		// unchanged.
		ui_velocity *= (1.0f - boostValue) + (ui_boostScale * boostValue);
		#endregion

				
	}
	
	/// <summary>
	/// Applies friction only, with no input, when killVelocity is set; the clamp also lifts any
	/// negative reverse velocity to zero.
	/// </summary>
	public virtual void kill_velocity() {
		if (killVelocity) {
			velocity += friction * Time.deltaTime;
			ui_velocity += friction * Time.deltaTime;
			velocity = Mathf.Clamp(velocity, 0, topSpeed);
            #region ui_velocity
            ui_velocity = Mathf.Clamp(ui_velocity, 0, topSpeed);
            #endregion
		}
	}
	
	public virtual void zero_ui_velocity() {
		ui_velocity = 0;
	}
	
	#endregion
	

	/// <summary>
	/// Physics.gravity is global, so setting it here affects every rigidbody in the scene, pulling
	/// along the ship's down at 50 units per second squared.
	/// </summary>
	public virtual void doFellOffStage() {
		fellOffStage = true;
		GetComponent<UIBars>().killAll();
		GetComponent<ShipControls>().kill_gui_bg();
		doLockControls(true);
		doLockPaddle(true);
		GetComponent<ShootingManager>().lockShooting = true;
	
		// start animation here... or stop controls and path to ground
		Physics.gravity = -transform.up * 50;
		transform.rigidbody.useGravity = true;
		transform.rigidbody.constraints = RigidbodyConstraints.None;
		
		// start the death counter
		startExplosionCountdown();
	}
	
	public virtual void startExplosionCountdown() {
		timestamp_explode = Time.realtimeSinceStartup;
		(gameObject.GetComponent(typeof(PortraitDrawer)) as PortraitDrawer).startPortrait(PortraitCategory.WORRIED, RacerCategory.PLAYER, true);
	}

	/// <summary>
	/// Once the elapsed time reaches time_to_explode minus the portrait's static length, the BSOD
	/// portrait is requested on every frame; doBoomBap is also called every frame past the
	/// deadline, but its didBoom guard makes it act only once.
	/// </summary>
	public virtual void updateExplosionCountdown() {
		if (isFallingOffTrack) {
			if ((Time.realtimeSinceStartup - timestamp_explode) >= time_to_explode) {
				doBoomBap();
			}
			
			// anounce that we plan to do a BSOD
			PortraitDrawer pd = (gameObject.GetComponent(typeof(PortraitDrawer)) as PortraitDrawer);
			if ((Time.realtimeSinceStartup - timestamp_explode) >= (time_to_explode - pd.getStaticLength())) {
				pd.startPortrait(PortraitCategory.BSOD, RacerCategory.PLAYER, false);
			}

		}
	}
	
	/// <summary>
	/// didBoom guards the whole sequence, so renderers, sounds, the pause menu and the explosion
	/// fire only once.
	/// </summary>
	public virtual void doBoomBap() {
		if (!didBoom) {
			didBoom = true;
			// disable all renderers for children
			foreach (Renderer rend in GetComponentsInChildren(typeof(Renderer))) {
				rend.enabled = false;
			}
			GetComponent<SoundManager>().play_booming();
			GetComponent<SoundManager>().stop_engine();
			GetComponent<SoundManager>().lockstop_ship_sounds();
			transform.rigidbody.useGravity = false;
			transform.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			GetComponent<PauseMenu>().finish();
			GetComponent<Detonator>().Explode(); // start explosion here
		}
	}

	// main method to call on input data
	public virtual void hover_move () {
		// The cooldown is updated first so recovery takes effect before velocity is computed, and
		// findDirection runs before translate because translate reads the fresh hit. While locked,
		// the ship only coasts forward at its current velocity until the explosion.
		UpdateHitCooldown ();
		if (!lockControls) {
			findDirection();
			find_velocity();
			translate();
			if (!lockedTurn) { turn(); }
		} else {
			if (!didBoom) {
				transform.Translate (transform.forward * velocity, Space.World);
			}
		}

		if (!lockPaddle) { turnPaddle(); }

		// Runs whether or not controls are locked, but only has an effect while killVelocity is
		// set.
		kill_velocity();
		if (zero_out_uivel) { zero_ui_velocity(); }


		updateExplosionCountdown();
	}
}
