/*
 * Flies a Unity ship. fly_move updates the hit cooldown and the fall-off explosion timer, then,
 * unless controls are locked, sets the orientation from input, applies a barrel roll, updates
 * velocity and moves the ship. Speed is a single number along transform.forward; ui_velocity
 * follows the same input with smaller gains and is not used for movement here. A collision enters
 * through setHitCoolDown, which knocks the ship back and pauses velocity updates until a real-time
 * cooldown ends. Falling off the stage locks input, runs portraits on a timer and then hides and
 * explodes the ship through components on the same object.
 */
using UnityEngine;

public class Move_Ship_Fly_Component : MonoBehaviour
{

	/// <summary>
	/// Base heading that both do_start_fly and rotate start from, so steering is always an offset
	/// from this fixed direction.
	/// </summary>
	Vector3 defined_forward = Vector3.left;
	public float movespeed = 100;
	public float strafespeed = 25;
	public float moveConstant = 10;
	Vector3 move;
	/// <summary>
	/// Range for the Accelerate axis: a negative input is cut to -0.1, so that axis can only slow
	/// the ship slightly; the Break axis does the real braking.
	/// </summary>
	float maxBreak = -0.1f;
	float maxAccel = 1.0f;

	public float topSpeed = 2.0f;
	float acceleration_bottom = 0.2f;
	float acceleration_top = 0.08f;
	float friction = 0.8f;

	/// <summary>
	/// Distance moved per frame along forward, because translate does not multiply it by deltaTime.
	/// It stays in [0, topSpeed] going forward, and in [-topSpeed, 0] after a front hit.
	/// </summary>
	public float velocity = 0;
	public float ui_velocity = 0;

	float ui_acceleration_bottom = 0.05f;
	float ui_acceleration_top = 0.02f;
	float ui_friction = 0.8f;

	public float boostScale = 2;
	public float ui_boostScale = 2;
	public bool isBoosting = false;
	public float break_rate = 2.0f;
	public float energy_amount;
	public float max_energy = 100f;

	public float energy_decay_boost = 0.09f;
	public float energy_decay_shield = 1f;

	public float BarMaxNormal;
	public float BarMaxBoost;
	public float BarMax;

	public void do_start_fly() {
		Debug.Log ("Start Fly...");
		transform.LookAt (transform.position + defined_forward, Vector3.up);

		velocity = 0;
		isBoosting = false;

		((ShootingManager) GetComponent(typeof(ShootingManager))).bulletVelocity = 9;

		setEnergy_full ();
	}

	/// <summary>
	/// Sets 100 directly rather than reading max_energy.
	/// </summary>
	public void setEnergy_full() {
		energy_amount = 100f;
	}

	public void setEnergy_none() {
		energy_amount = 0;
	}

	/// <summary>
	/// No lower bound is applied here, so energy_amount can drop below zero; check_doShield treats
	/// anything at or below zero as empty.
	/// </summary>
	public void decrementEnergy_Boost() {
		energy_amount -= energy_decay_boost;
	}

	public void decrementEnergy_Shield() {
		energy_amount -= energy_decay_shield;
	}

	public void setBarMax_Normal() {
		BarMax = BarMaxNormal;
	}

	public void setBarMax_Boost() {
		BarMax = BarMaxBoost;
	}

	public void check_doShield() {

		if (Input.GetAxis ("Shield") != 0) {

			EffectComponent t_effect = (EffectComponent) GetComponent (typeof(EffectComponent));
			// The state check stops a held Shield button from restarting the effect on every
			// frame.
			if (energy_amount > 0 && t_effect.estate != EffectState.SHIELD)
				((EffectComponent) this.GetComponent (typeof(EffectComponent))).effect_start_shield ();
		}
	}

	public void check_doBoost() {

	}


	public float turnSpeed = 25;
	public float maxRotateTo_vertical = 1f;
	public float maxRotateTo_horizontal = 1f;
	Vector3 rotateTo;
	float rotateAmt;

	public void dbg_check_doRock() {
	}

	bool isHitCoolingDown = false;
	float timestamp_HitCoolDown;
	public float duration_hitCooldown;
	public float hitVelocity_frontback = 35;
	public float hitVelocity_leftright = 15;
	public evelocity_direction velocityDirection = evelocity_direction.FORWARD;

	/// <summary>
	/// Any source other than FRONT, BACK or LEFT is handled as a right-side hit.
	/// </summary>
	public void setHitCoolDown(ehitObstructionSource src) {

		isHitCoolingDown = true;
		// Real time keeps counting while timeScale is changed, so the cooldown still runs out
		// during a pause.
		timestamp_HitCoolDown = Time.realtimeSinceStartup;

		if (src == ehitObstructionSource.FRONT) {
			hitObstruction_Front ();
		} else if (src == ehitObstructionSource.BACK) {
			hitObstruction_Back ();
		} else if (src == ehitObstructionSource.LEFT) {
			hitObstruction_Left ();
		} else {
			hitObstruction_Right ();
		}
		
	}


	public void UpdateHitCooldown() {

		if (isHitCoolingDown) {

			if (Time.realtimeSinceStartup - timestamp_HitCoolDown >= duration_hitCooldown) {
				isHitCoolingDown = false;
				setVelocityDirection_Forward ();

				//called here because forward case not called in velocity_kinematics()
				if (velocityDirection == evelocity_direction.REVERSE)
					setVelocityDirection_Forward ();
			}
		}
	}

	public void setVelocityDirection_Forward() {
		velocityDirection = evelocity_direction.FORWARD;
	}

	public void setVelocityDirection_Backward() {
		velocityDirection = evelocity_direction.REVERSE;
	}

	/// <summary>
	/// Sets velocity to a one-off push backward. With deltaTime 0.02 it is -0.7, so the ship moves
	/// back 0.7 units per frame while the cooldown lasts, because find_velocity is skipped until
	/// then.
	/// </summary>
	public void hitObstruction_Front() {

		((Ship_Bump) this.GetComponent (typeof(Ship_Bump))).start_rock_frontBack ();
		setVelocityDirection_Backward();
		// In reverse, translate leaves out moveConstant, so only this negative velocity moves the
		// ship.
		velocity = - Time.deltaTime * hitVelocity_frontback;

	}

	public void hitObstruction_Back() {

		((Ship_Bump) this.GetComponent (typeof(Ship_Bump))).start_rock_backFront ();
		// Direction stays FORWARD, so this boost is added to the usual moveConstant push. The next
		// velocity_kinematics clamp limits it to topSpeed once the cooldown ends.
		velocity += Time.deltaTime * hitVelocity_frontback;

	}

	public void hitObstruction_Left() {

		((Ship_Bump) this.GetComponent (typeof(Ship_Bump))).start_rock_leftRight (  );
		// A single sideways shift in the frame of the hit; it does not change velocity.
		Vector3 move = transform.right * Time.deltaTime * hitVelocity_leftright;
		transform.Translate (move, Space.World);

	}

	public void hitObstruction_Right() {

		((Ship_Bump) this.GetComponent (typeof(Ship_Bump))).start_rock_rightLeft ();
		Vector3 move = -transform.right * Time.deltaTime * hitVelocity_leftright;
		transform.Translate (move, Space.World);

	}

	/// <summary>
	/// lockControls stops rotate, barrel_roll, find_velocity and translate in fly_move. lockPaddle
	/// is only stored and reported here.
	/// </summary>
	public bool lockControls = false;
	public bool lockPaddle = false;

	public void doLockControls(bool val) {
		lockControls = val;
	}

	public void doLockPaddle(bool val) {
		lockPaddle = val;
	}

	public bool isLockControls() {
		return lockControls;
	}

	public bool isLockPaddle() {
		return lockPaddle;
	}

	public bool isFallingOffTrack = false;

	public void doFellOffStage() {

		// Guard so that the locks, the GUI teardown and the countdown start happen only once.
		if (isFallingOffTrack)
			return;

		isFallingOffTrack = true;
		((UIBars) this.GetComponent (typeof(UIBars))).killAll ();
		((ShipControls) this.GetComponent (typeof(ShipControls))).kill_gui_bg ();
		doLockControls (true);
		doLockPaddle (true);
		((ShootingManager) GetComponent(typeof(ShootingManager))).lockShooting = true;

		startExplosionCountdown ();
	}

	public void startExplosionCountdown() {
		timestamp_explode = Time.realtimeSinceStartup;
		(gameObject.GetComponent(typeof(PortraitDrawer)) as PortraitDrawer).startPortrait(PortraitCategory.WORRIED,RacerCategory.PLAYER, true);
	}


	float timestamp_explode;
	public float time_to_explode;

	public void updateExplosionCountdown() {

		if (!isFallingOffTrack)
			return;

		// doBoomBap runs on every frame past the limit; its didBoom flag makes the explosion
		// happen once.
		if (Time.realtimeSinceStartup - timestamp_explode >= time_to_explode)
			doBoomBap ();

		PortraitDrawer t_portraitdrawer = (gameObject.GetComponent(typeof(PortraitDrawer)) as PortraitDrawer);
		float t_bsodlength = t_portraitdrawer.getStaticLength();
		// BSOD starts before the explosion by the portrait's static length. With time_to_explode 3
		// and length 1, it is requested on every frame from 2 s on.
		if (Time.realtimeSinceStartup - timestamp_explode >= time_to_explode - t_bsodlength)
			t_portraitdrawer.startPortrait(PortraitCategory.BSOD,RacerCategory.PLAYER,false);

	}

	public bool didBoom = false;

	public void doBoomBap() {

		if (!didBoom) {
			
		//turn off renderer
			didBoom = true;
			// Hides every child renderer so the ship disappears before the explosion effect plays.
			foreach (Renderer renderer in GetComponentsInChildren( typeof( Renderer ) ))
				renderer.enabled = false;

		//explode
			((SoundManager) this.GetComponent (typeof(SoundManager))).play_booming ();
			((SoundManager) this.GetComponent (typeof(SoundManager))).lockstop_ship_sounds();
			((Detonator) this.GetComponent (typeof(Detonator))).Explode ();

		//restart
			((PauseMenu) this.GetComponent (typeof(PauseMenu))).finish();
		}

	}



	public void translate() {

		// Strafing is scaled by deltaTime, but the forward move below is not. For example,
		// moveConstant 10 and velocity 2 give 12 units per frame along forward.
		move = Vector3.up * Input.GetAxis ("Vertical") * Time.deltaTime * strafespeed;
		transform.Translate(move, Space.World);

		move = transform.right * Input.GetAxis ("Horizontal") * Time.deltaTime * strafespeed;
		transform.Translate(move, Space.World);

		if (velocityDirection == evelocity_direction.FORWARD) {
			move = (moveConstant * transform.forward) + (transform.forward * velocity); 
		} else {
			move = transform.forward * velocity;
		}

		transform.Translate(move, Space.World);
	}

	public float barrelRollSpeed = 1.0f; 
	bool doBarrelRoll = false;
	float barrellRoll_rotation = 0;
	Vector3 roll_end = new Vector3(720, 360, 360);
	float roll_timeElapsed = 0;
	float roll_direction;

	public void barrel_roll() {

		if (doBarrelRoll) {		
			// Progress runs from 0 to 1. barrelRollSpeed is limited to [0, 2]; at speed 1 and
			// deltaTime 0.02 a roll takes 50 frames.
			roll_timeElapsed += Mathf.Clamp01(Time.deltaTime * Mathf.Clamp(barrelRollSpeed, 0,2.0f));
			// Only the x part of the lerp is used, so the angle goes from 0 to 720 degrees, two
			// full turns, signed by roll_direction.
			barrellRoll_rotation = Vector3.Lerp (Vector3.zero,roll_end , roll_timeElapsed).x * roll_direction;
		}

		if (!doBarrelRoll && Input.GetKeyDown (KeyCode.P) && Input.GetAxis("Horizontal") != 0) {

			doBarrelRoll = true;
			// The sign is taken from the opposite of Horizontal and set to ±1, so the roll rate
			// does not depend on how far the stick is pushed.
			roll_direction = -Input.GetAxis ("Horizontal");

			if (roll_direction > 0)
				roll_direction = 1.0f;

			if (roll_direction < 0)
				roll_direction = -1.0f;
				
		}

		// rotate sets transform.rotation from scratch earlier in the same frame, so this angle
		// acts as the total roll, not a per-frame step. At progress 0.5 it is 360 degrees about
		// the ship's right axis.
		transform.RotateAroundLocal (transform.right, barrellRoll_rotation * Mathf.Deg2Rad);

		if (roll_timeElapsed >= 1.0f) {//we're done

			barrellRoll_rotation = 0;
			roll_timeElapsed = 0;
			roll_direction = 0;
			doBarrelRoll = false;
		}
	}

	public Transform turningPaddle;
	public void rotate() {

		// Tilts defined_forward toward up by Vertical × turnSpeed degrees; at full input this is
		// 25 degrees, and a negative input tilts away from up.
		rotateAmt = Input.GetAxis ("Vertical") * Mathf.Deg2Rad * turnSpeed;
		rotateTo = Vector3.RotateTowards(defined_forward, Vector3.up, rotateAmt, 0);

		rotateAmt = Input.GetAxis ("Horizontal") * Mathf.Deg2Rad * turnSpeed;
		// transform.right comes from last frame's final rotation, roll included, before this line
		// replaces it.
		rotateTo = Vector3.RotateTowards(rotateTo, transform.right, rotateAmt, 0);

		// The heading is rebuilt from defined_forward on each call, so releasing the stick returns
		// the ship to the base heading at once.
		transform.rotation = Quaternion.LookRotation(rotateTo, Vector3.up);
	}

	public void find_velocity() {

		// While a hit cooldown runs, velocity keeps the value set by the hit.
		if (!isHitCoolingDown) {
			if (isBoosting)
				velocity_kinematics_boost ();
			else
				velocity_kinematics ();
		}
	}

	public void velocity_kinematics() {

		if (velocityDirection == evelocity_direction.FORWARD) {

			// Above half of topSpeed the smaller acceleration_top is used, so speed rises more
			// slowly near the limit.
			if (velocity / topSpeed > 0.50f) {

				// Example with deltaTime 0.02, velocity 0.5 and topSpeed 2 (bottom branch):
				// 0.2·0.02·100·1 = 0.4, friction takes 0.016, giving 0.884. A full Break input
				// takes another 2·0.8·0.02 = 0.032.
				velocity += acceleration_top * Time.deltaTime * movespeed * Mathf.Clamp (Input.GetAxis ("Accelerate"), maxBreak, maxAccel);
				velocity += (-Mathf.Clamp (Input.GetAxis ("Break"), 0, 1) * break_rate * friction * Time.deltaTime);
				// Unity's Mathf.Sign returns 1 for zero, so friction is also applied at rest, and
				// the clamp then brings velocity back to 0.
				velocity += (-Mathf.Sign(velocity) * friction * Time.deltaTime);
				velocity = Mathf.Clamp(velocity, 0, topSpeed);

			} else {

				velocity += acceleration_bottom * Time.deltaTime * movespeed * Mathf.Clamp (Input.GetAxis ("Accelerate"), maxBreak, maxAccel);
				velocity += (-Mathf.Clamp (Input.GetAxis ("Break"), 0, 1) * break_rate * friction* Time.deltaTime);
				velocity += (-Mathf.Sign(velocity) * friction * Time.deltaTime);
				velocity = Mathf.Clamp(velocity, 0, topSpeed);
			}


			if (ui_velocity/topSpeed > 0.50f) {

				ui_velocity += ui_acceleration_top * Time.deltaTime * movespeed * Mathf.Clamp (Input.GetAxis ("Accelerate"), maxBreak, maxAccel);
				ui_velocity += (-Mathf.Clamp (Input.GetAxis ("Break"), 0, 1) * break_rate * friction * Time.deltaTime);
				ui_velocity += (-Mathf.Sign(ui_velocity) * ui_friction * Time.deltaTime);
				ui_velocity = Mathf.Clamp(ui_velocity, 0, topSpeed);

			} else {

				ui_velocity += ui_acceleration_bottom * Time.deltaTime * movespeed * Mathf.Clamp (Input.GetAxis ("Accelerate"), maxBreak, maxAccel);
				ui_velocity += (-Mathf.Clamp (Input.GetAxis ("Break"), 0, 1) * break_rate * friction* Time.deltaTime);
				ui_velocity += (-Mathf.Sign(ui_velocity) * ui_friction * Time.deltaTime);
				ui_velocity = Mathf.Clamp(ui_velocity, 0, topSpeed);
			}



		} else {

			// In reverse, a forward Accelerate input and friction both push velocity more
			// negative, and the clamp keeps it in [-topSpeed, 0].
			velocity -= acceleration_bottom * Time.deltaTime * movespeed * Mathf.Clamp (Input.GetAxis ("Accelerate"), maxBreak, maxAccel);
			velocity -= friction * Time.deltaTime;
			velocity = Mathf.Clamp(velocity, -topSpeed, 0);

			ui_velocity = 0;
		}
		
	}



	public void velocity_kinematics_boost() {

		float getAccel_axis;
		getAccel_axis = Input.GetAxis ("Accelerate");

		// While boosting forward with no Accelerate input, full thrust is applied automatically.
		if (getAccel_axis == 0 && isBoosting && velocityDirection == evelocity_direction.FORWARD )
		    getAccel_axis = maxAccel;

		if (velocity/topSpeed > 0.50f) {

			velocity += acceleration_top * Time.deltaTime * movespeed * Mathf.Clamp (getAccel_axis, maxBreak, maxAccel);
			velocity += (-Mathf.Clamp (Input.GetAxis ("Break"), 0, 1) * break_rate * friction * Time.deltaTime);
			velocity += (-Mathf.Sign(velocity) * friction * Time.deltaTime);
			velocity = Mathf.Clamp(velocity, 0, topSpeed);

		} else {

			velocity += acceleration_bottom * Time.deltaTime * movespeed * Mathf.Clamp (getAccel_axis, maxBreak, maxAccel);
			velocity += (-Mathf.Clamp (Input.GetAxis ("Break"), 0, 1) * break_rate * friction* Time.deltaTime);
			velocity += (-Mathf.Sign(velocity) * friction * Time.deltaTime);
			velocity = Mathf.Clamp(velocity, 0, topSpeed);
		}


		if (ui_velocity/topSpeed > 0.50f) {

			ui_velocity += ui_acceleration_top * Time.deltaTime * movespeed * Mathf.Clamp (getAccel_axis, maxBreak, maxAccel);
			ui_velocity += (-Mathf.Clamp (Input.GetAxis ("Break"), 0, 1) * break_rate * friction * Time.deltaTime);
			ui_velocity += (-Mathf.Sign(ui_velocity) * ui_friction * Time.deltaTime);
			ui_velocity = Mathf.Clamp(ui_velocity, 0, topSpeed);

		} else {

			ui_velocity += ui_acceleration_bottom * Time.deltaTime * movespeed * Mathf.Clamp (getAccel_axis, maxBreak, maxAccel);
			ui_velocity += (-Mathf.Clamp (Input.GetAxis ("Break"), 0, 1) * break_rate * friction* Time.deltaTime);
			ui_velocity += (-Mathf.Sign(ui_velocity) * ui_friction * Time.deltaTime);
			ui_velocity = Mathf.Clamp(ui_velocity, 0, topSpeed);
		}

		// Scaling comes after the clamp, so boosted velocity can reach topSpeed·boostScale, which
		// is 4 with the default values. The next frame takes the top branch and clamps back to
		// topSpeed before scaling again.
		velocity *= boostScale;
		ui_velocity *= ui_boostScale;
	}

	public void fly_move () {

		// The cooldown and the explosion timer run before the lock check, so they keep running
		// after doFellOffStage locks the controls.
		UpdateHitCooldown ();
		updateExplosionCountdown ();

		if (!lockControls) {
			// rotate must come before barrel_roll, and find_velocity before translate, so the roll
			// and the move use this frame's values.
			rotate();
			barrel_roll();
			find_velocity ();
			translate ();
		}
	
	}

	public bool lockedThrust = false;
	public bool lockedTurn = false;
	public bool lockedHover = false;
	public bool killVelocity = false;
	public bool lockPlayerControls = false;

	public bool fellOffStage = false;
}
