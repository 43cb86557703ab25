/*
 * Runs a scripted, staged tutorial for the hover ship from FixedUpdate. Each fixed step,
 * update_doStage advances messageCounter when the current message's real-time timer runs out.
 * pickStage_update then calls the doStage method for nextStage, which sets the ship's thrust, turn
 * and hover locks, starts the timer for the current counter value, and moves to the next stage
 * once the counter reaches its end value and the stage's goal is met. updateStages then counts
 * held input for the stages that wait on a button. Messages come from text_array front to back,
 * one per started timer regardless of stage, and are shown through the hover camera.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public partial class TutorialManager : MonoBehaviour
{
	/// <summary>
	/// Filled by init_textArray in Start when doUse is set, then consumed from the front by
	/// getNextText.
	/// </summary>
	public List<string> text_array = new List<string>();
	/// <summary>
	/// Seconds of real time (realtimeSinceStartup) each message stays before messageCounter
	/// advances, so Time.timeScale does not stretch it.
	/// </summary>
	public float messageDisplayTime = 6;
	/// <summary>
	/// True while a message timer runs; it turns the repeated per-step startMessageTimer calls for
	/// one counter value into a no-op, so each counter value pops exactly one message.
	/// </summary>
	public bool didStartMessageTimer = false;
	public float timestamp_changeStage = 0;
	/// <summary>
	/// Real time at which the current message was shown.
	/// </summary>
	public float timestamp_changeMessage = 0;
	public float timeTillChangeStage = 0;
	/// <summary>
	/// Length of the running message timer; -1 means no timer is running, and update_doStage then
	/// skips its check.
	/// </summary>
	public float timeTillChangeMessage = 0;
	/// <summary>
	/// Stage 1 to 14 as dispatched by pickStage_update; any other value runs no stage.
	/// </summary>
	public int nextStage = 1;
	/// <summary>
	/// Position within the current stage. It is reset to 0 on each stage change, but Start sets it
	/// to 1, so stage 1 shows only its cases 1 to 3.
	/// </summary>
	public int messageCounter = 0;

	//Stage Specific vars
	public int timesPress_J = 0;
	/// <summary>
	/// Like timesPress_J, these grow once per fixed step while the axis is held, not once per
	/// press, so holding up for four steps already makes timesPress_W exceed 3.
	/// </summary>
	public int timesPress_K = 0;
	public int timesPress_W = 0;
	public int timesPress_S = 0;
	public Transform point_beacon;
	/// <summary>
	/// Marker positions where stage 3 spawns its four beacons.
	/// </summary>
	public Transform s2pb_1,s2pb_2,s2pb_3,s2pb_4;//transforms for point_bars in stage 2
	/// <summary>
	/// Stage 3 waits until this exceeds 3; the methods below never change it.
	/// </summary>
	public int caughtStrafePoints = 0;
	/// <summary>
	/// Once-only guard so stage 3, which runs every step, spawns one set of beacons.
	/// </summary>
	public bool s3_madePoints = false;
	public int timesThrust = 0;
	/// <summary>
	/// Goal flags for stages 5, 6 and 7; like didDestroyObject_S9 and gotEnergy_S10, the methods
	/// below only read them.
	/// </summary>
	public bool didTriggerS5 = false;
	public bool didTriggerS6 = false;
	public bool didTriggerS7 = false;
	/// <summary>
	/// Counted in stage 8 only while shooting is unlocked.
	/// </summary>
	public int timesShot = 0;
	public bool didDestroyObject_S9 = false;
	public bool gotEnergy_S10 = false;
	/// <summary>
	/// Stage 11 needs more than 200 fixed steps with Fire2 held, about four seconds at a 0.02 s
	/// fixed step.
	/// </summary>
	public int timesBoosted = 0;
	public int timesShielded = 0;
	public int timesBlasted_S13 = 0;
	/// <summary>
	/// Makes stage 13 mark only the first ShootingManager it finds as left.
	/// </summary>
	public bool didSetLeft_S13 = false;
	/// <summary>
	/// Once-only guard for stage 13's energy and blast setup.
	/// </summary>
	public bool didActivateBlasters = false;
	/// <summary>
	/// Set at stage 14's counter 6; from then on FixedUpdate frees thrust on every step.
	/// </summary>
	public bool doneInstructions = false;

	/// <summary>
	/// When false, Start fills no messages and FixedUpdate does nothing, though Start still removes
	/// the ShipControls textures.
	/// </summary>
	public bool doUse = false; //for turning on and off the tutorial manager
	public GameObject player;
	/// <summary>
	/// Must carry a shipCamera_hover, since startMessageTimer shows every message through it.
	/// </summary>
	public GameObject cam;

	//stop shooting before stage 8
	public bool shootingLocked = false;
	/// <summary>
	/// Once-only guard for stage 12's energy grant.
	/// </summary>
	public bool gaveEnergy = false;

	// Use this for initialization
	void Start ()
	{
		// Both ShipControls GUI textures are removed before the doUse check, so they go even when
		// the tutorial is off; this needs a ShipControls on this GameObject.
		Destroy(gameObject.GetComponent<ShipControls>().guiTexturetoUse_ui);
		Destroy(gameObject.GetComponent<ShipControls>().guiTexturetoUse);
		if (doUse == true) {
			init_textArray ();
			Debug.Log ("txt_tut array len: " + text_array.Count);
			// Starts at 1 so doStage_1 hits its first case, and the direct doStage_1 call below
			// pops and shows the first message at once instead of on the first fixed step.
			messageCounter = 1;
			// Shooting stays locked until stage 8 unlocks it at its counter 3.
			lockShooting ();
			doStage_1 ();
		}

	}

	/// <summary>
	/// Runs only while the player still has a Move_Ship_Hover_Component. The stage step runs before
	/// the input step, so input counted on this step is checked against the stage goal on the next
	/// one.
	/// </summary>
	void FixedUpdate ()
	{	
		if (doUse == true && player.GetComponent<Move_Ship_Hover_Component> () != null) {
			

			//first we determine which message to give
			update_doStage ();

			//now we check inputs to determine whether or not to load the next stage or not...
			updateStages ();

			//Unlock the hover ship when in free mode...
			if (doneInstructions == true)
				player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = false;
		}

		
	}

	/// <summary>
	/// Builds 49 messages in display order. The stages start 49 timers in total (3 in stage 1, 7
	/// each in stages 4 and 14, and so on), so every entry is shown once and the trailing empty
	/// string is shown last. Adding or removing a message without changing a stage's case count
	/// shifts every later message onto a different stage.
	/// </summary>
	public void init_textArray ()
	{
		string tutMsg = "";

		//stage 1
		tutMsg = "So you wanna learn to compete in the Space Circuits hunh...";
		text_array.Add (tutMsg);
		tutMsg = "Well first lets see if you can even move the ship.";
		text_array.Add (tutMsg);
		tutMsg = "Press the left/right shoulder buttons to strafe left and right.";
		text_array.Add (tutMsg);
		tutMsg = "Good.";
		text_array.Add (tutMsg);

		//stage 2
		tutMsg = "Move the left stick 'Up/Down' to hover up and down.";
		text_array.Add (tutMsg);
		tutMsg = "Ok, that's good.";
		text_array.Add (tutMsg);
		tutMsg = "Now collect all of the beacons using\n your strafing and hovering.";
		text_array.Add (tutMsg);

		tutMsg = "Congrats, thats all it takes to get around.";
		text_array.Add (tutMsg);



		//stage 4
		tutMsg = "Oh yea!! You probably want to move forward don't you?";
		text_array.Add (tutMsg);
		tutMsg = "Well, this is where things get dangerous.";
		text_array.Add (tutMsg);
		tutMsg = "We don't have any saftey measures in place\n incase you fall off course.";
		text_array.Add (tutMsg);
		tutMsg = "Do so and it will be the last thing you do...";
		text_array.Add (tutMsg);
		tutMsg = "Watch yourself.";
		text_array.Add (tutMsg);
		tutMsg = "You can thrust by pressing 'A'.";
		text_array.Add (tutMsg);
		tutMsg = "Lets see if you can actually piolet this thing...";
		text_array.Add (tutMsg);


		// stage 5
		tutMsg = "Evade the obstructions by turning around them without hovering.";
		text_array.Add (tutMsg);
		tutMsg = "Good.";
		text_array.Add (tutMsg);

		// stage 6
		tutMsg = "Now evade the obstructions by hovering around them without turning.";
		text_array.Add (tutMsg);
		tutMsg = "Good.";
		text_array.Add (tutMsg);

		// stage 7
		tutMsg = "Now, evade by turning and hovering.";
		text_array.Add (tutMsg);
		tutMsg = "Nicely done.";
		text_array.Add (tutMsg);

		//stage 8
		tutMsg = "Lets unlock those plasma launchers.";
		text_array.Add (tutMsg);
		tutMsg = "To shoot, press 'B'. Shoot now.";
		text_array.Add (tutMsg);
		tutMsg = "Cool.";
		text_array.Add (tutMsg);

		//stage 9
		tutMsg = "You'll find packages on the courses just floating around.";
		text_array.Add (tutMsg);
		tutMsg = "Blasting them should yield energy.\nBut your launchers can overheat so be careful...";
		text_array.Add (tutMsg);
		tutMsg = "Sometimes you'll get point beacons.";
		text_array.Add (tutMsg);
		tutMsg = "Destroy the package in front of you.";
		text_array.Add (tutMsg);
		tutMsg = "Notice how they return after a short period of time.";
		text_array.Add (tutMsg);

		//stage 10
		tutMsg = "Also, it dropped an energy unit.";
		text_array.Add (tutMsg);
		tutMsg = "Pick it up.";
		text_array.Add (tutMsg);
		tutMsg = "Notice your energy bar is now filled.";
		text_array.Add (tutMsg);

		//lsat part of stage 10
		tutMsg = "With energy you can boost and activate shields.";
		text_array.Add (tutMsg);
		tutMsg = "You can also activate your plasma blasters.";
		text_array.Add (tutMsg);
		tutMsg = "Energy reserves are finite however,\nso use it wisely depending on your situation.";
		text_array.Add (tutMsg);

		//stage 11
		tutMsg = "For now, use the boost by pressing 'X'.";
		text_array.Add (tutMsg);
		tutMsg = "Alright.";
		text_array.Add (tutMsg);
		tutMsg = "Boosting is how you will win races.\nYou can't compensate for extreme speed in the Space Circuit!";
		text_array.Add (tutMsg);

		//stage 12
		tutMsg = "Next, activate shields by pressing 'Y'.";
		text_array.Add (tutMsg);
		tutMsg = "Shields will protect you from enemy weapon fire,\n as well as environmental hazards.";
		text_array.Add (tutMsg);
		tutMsg = "Bumping into things with shields will negate any damage you'd normally take.";
		text_array.Add (tutMsg);

		//stage 13
		tutMsg = "Finally, use your plasma blasters.";
		text_array.Add (tutMsg);
		tutMsg = "You can see the difference in your plasma launchers and plasma blasters...";
		text_array.Add (tutMsg);
		tutMsg = "Your blasters will do 2x the damage to other racers.";
		text_array.Add (tutMsg);
		tutMsg = "Also, some obstructions and packages can only be destroyed by your blasters.";
		text_array.Add (tutMsg);

		//stage 14
		tutMsg = "Well that's all there is to teach you for now.\nThe tutorial is complete";
		text_array.Add (tutMsg);
		tutMsg = "The track is all yours.\nPause to exit.";
		text_array.Add (tutMsg);
		tutMsg = "Good luck.";
		text_array.Add (tutMsg);
		// Final entry, popped by stage 14's counter 6, which blanks the on-screen text.
		tutMsg = "";
		text_array.Add (tutMsg);
	}

	/// <summary>
	/// Pops the front message and returns null once the list is empty; the return type is object,
	/// so startMessageTimer casts it with as string.
	/// </summary>
	public object getNextText ()
	{
		Debug.Log ("txt_tut array len: " + text_array.Count);
		if (text_array.Count > 0) {
			string msg = text_array [0];
			text_array.RemoveAt (0);
			return msg;
		} else
			return null;
	}

	/// <summary>
	/// Checks the message timer, then runs the current stage. When the timer elapses, the counter
	/// goes up by one and the timer is cleared to -1, so the stage's next case can start another;
	/// with messageDisplayTime 6 and a message shown at 10.0 s, the counter steps on the first
	/// fixed step at or after 16.0 s.
	/// </summary>
	public void update_doStage ()
	{
		//The message timer
		if (timeTillChangeMessage > -1) {
			if (Time.realtimeSinceStartup - timestamp_changeMessage >= timeTillChangeMessage) {
				messageCounter++;
				didStartMessageTimer = false;
				timeTillChangeMessage = -1;
			}
		}

		pickStage_update ();
	}

	/// <summary>
	/// Runs every fixed step, so each doStage method must be safe to repeat; that is why their
	/// one-time actions sit behind flags.
	/// </summary>
	public void pickStage_update ()
	{
		switch (nextStage) {
		case 1:
			doStage_1 ();
			break;
		case 2:
			doStage_2 ();
			break;
		case 3:
			doStage_3 ();
			break;
		case 4:
			doStage_4 ();
			break;
		case 5:
			doStage_5 ();
			break;
		case 6:
			doStage_6 ();
			break;
		case 7:
			doStage_7 ();
			break;
		case 8:
			doStage_8 ();
			break;
		case 9:
			doStage_9 ();
			break;
		case 10:
			doStage_10 ();
			break;
		case 11:
			doStage_11 ();
			break;
		case 12:
			doStage_12 ();
			break;
		case 13:
			doStage_13 ();
			break;
		case 14:
			doStage_14 ();
			break;
		}
	}

	/// <summary>
	/// Starts a timer and shows the next message only if none is running. update_doStage clears the
	/// flag when the timer elapses, which lets the next counter value's call through.
	/// </summary>
	public void startMessageTimer (float time)
	{
		if (didStartMessageTimer == false) {
			didStartMessageTimer = true;
			//start the message timer countdown
			timeTillChangeMessage = time;
			timestamp_changeMessage = Time.realtimeSinceStartup;

			//give message...
			shipCamera_hover shCam = (shipCamera_hover)cam.GetComponent (typeof(shipCamera_hover));
			shCam.update_tutorial_text_value (getNextText () as string);
		}
	}

	//keep checking inputs for nextStage
	public void updateStages ()
	{
		// Only stages with an input goal are listed. Stages 3, 5, 6, 7, 9 and 10 wait on fields
		// the methods here never set, and stage 14 has no goal.
		switch (nextStage) {
		case 1:
			checkInput_stage1 ();
			break;
		case 2:
			checkInput_stage2 ();
			break;
		case 4:
			checkInput_stage4 ();
			break;
		case 8:
			checkInput_stage8 ();
			break;
		case 11:
			checkInput_stage11 ();
			break;
		case 12:
			checkInput_stage12 ();
			break;
		case 13:
			checkInput_stage13 ();
			break;
		}
	}

	//counts the number of times buttons j or k is pressed
	public void checkInput_stage1 ()
	{
		// A negative strafe axis counts as J and a positive one as K; a centred axis counts
		// neither.
		float strafeAxis = Input.GetAxis ("Strafe");

		//check buttons j, k down
		if ((strafeAxis < 0) == true)
			timesPress_J++;
		else if ((strafeAxis > 0) == true)
			timesPress_K++;
	}

	//counts the number of times buttons w or s is pressed for up/down
	public void checkInput_stage2 ()
	{
		float verticalAxis = Input.GetAxis ("Vertical");
		
		//check buttons w, s down
		if ((verticalAxis > 0) == true)
			timesPress_W++;
		else if ((verticalAxis < 0) == true)
			timesPress_S++;
	}

	//checks for thruster input
	public void checkInput_stage4 ()
	{
		// Any nonzero accelerate value counts, even while thrust is locked, so one fixed step of
		// input is enough for stage 4.
		if (Input.GetAxis ("Accelerate") != 0)
			timesThrust++;
	}

	public void checkInput_stage8 ()
	{
		// Fire1 held while locked does not count, so only shots after stage 8 unlocks at counter 3
		// advance it.
		if (shootingLocked == false && Input.GetAxis ("Fire1") != 0) {
			timesShot++;
		}
	}

	public void checkInput_stage11 ()
	{
		if (Input.GetAxis ("Fire2") != 0)
			timesBoosted++;
	}

	public void checkInput_stage12 ()
	{
		if (Input.GetAxis ("Shield") != 0)
			timesShielded++;
	}

	public void checkInput_stage13 ()
	{
		// Unlike stage 8, this is not gated by shootingLocked; shooting is already unlocked by
		// then.
		if (Input.GetAxis ("Fire1") != 0)
			timesBlasted_S13++;
	}

	public void lockShooting ()
	{
		shootingLocked = true;
		// Sets the flag on every ShootingManager active at this moment; one created later keeps
		// its own setting.
		ShootingManager[] shootingManagers = FindObjectsOfType (typeof(ShootingManager)) as ShootingManager[];
		foreach (ShootingManager ShootManage in shootingManagers) {
			ShootManage.lockShooting = true;
		}
	}

	public void unlockShooting ()
	{
		shootingLocked = false;
		ShootingManager[] shootingManagers = FindObjectsOfType (typeof(ShootingManager)) as ShootingManager[];
		foreach (ShootingManager ShootManage in shootingManagers) {
			ShootManage.lockShooting = false;
		}
	}

	/// <summary>
	/// Keeps thrust and turning locked and shows messages for counters 1 to 3. Counter 4 has no
	/// case, so it waits there until both strafe directions have been held for more than 3 fixed
	/// steps each.
	/// </summary>
	public void doStage_1 ()
	{
		//set locked thrust, and locked turn
		player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = true;

		//show the message for the current messageCounter
		switch (messageCounter) {
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		case 2:
			startMessageTimer (messageDisplayTime);
			break;
		case 3:
			startMessageTimer (messageDisplayTime);
			break;
		}

		//goto stage 2
		if (messageCounter == 4 && timesPress_J > 3 && timesPress_K > 3) {
			// Leaving a stage resets the counter to 0, so the next stage's case 0 starts its first
			// timer on the next fixed step.
			nextStage++;
			messageCounter = 0;
		}
	}

	/// <summary>
	/// Shows two messages, then at counter 2 waits for more than 3 steps each of up and of down
	/// input.
	/// </summary>
	public void doStage_2 ()
	{
		player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = true;
		
		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		
		}
		
		//goto next stage
		if (messageCounter == 2 && timesPress_W > 3 && timesPress_S > 3) {
			nextStage++;
			messageCounter = 0;
		}
	}

	/// <summary>
	/// Frees thrust and turning, spawns the beacons once, shows two messages, and advances at
	/// counter 2 once caughtStrafePoints passes 3.
	/// </summary>
	public void doStage_3 ()
	{
		player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = false;

		//place 4 points here...
		if (s3_madePoints == false) {
			s3_madePoints = true;
			// Each beacon takes this object's rotation; s3_madePoints keeps this to one set.
			Instantiate (point_beacon, s2pb_1.position, this.transform.rotation);
			Instantiate (point_beacon, s2pb_2.position, this.transform.rotation);
			Instantiate (point_beacon, s2pb_3.position, this.transform.rotation);
			Instantiate (point_beacon, s2pb_4.position, this.transform.rotation);
		}

		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		}
		
		//goto next stage
		if (messageCounter == 2 && caughtStrafePoints > 3) {
			nextStage++;
			messageCounter = 0;
		}
	}

	/// <summary>
	/// Thrust stays locked while messages 0 to 5 play and frees at counter 6, the last message. The
	/// stage ends at counter 7 if thrust was counted at least once, and thrust input held during
	/// the messages already satisfies that.
	/// </summary>
	public void doStage_4 ()
	{
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = false;
		if (messageCounter == 6)
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = false;
		else
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;
		
		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		case 2:
			startMessageTimer (messageDisplayTime);
			break;
		case 3:
			startMessageTimer (messageDisplayTime);
			break;
		case 4:
			startMessageTimer (messageDisplayTime);
			break;
		case 5:
			startMessageTimer (messageDisplayTime);
			break;
		case 6:
			startMessageTimer (messageDisplayTime);
			break;
		}
		
		//goto next stage
		if (messageCounter == 7 && timesThrust > 0) {
			nextStage++;
			messageCounter = 0;
		}
	}

	/// <summary>
	/// Locks hovering and allows turning. Thrust frees at counter 2, after both messages, and the
	/// stage ends at that counter once didTriggerS5 is true.
	/// </summary>
	public void doStage_5 ()
	{
		player.GetComponent<Move_Ship_Hover_Component> ().lockedHover = true;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = false;
		if (messageCounter == 2)
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = false;
		else
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;
		
		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		}
		
		//goto next stage
		if (messageCounter == 2 && didTriggerS5 == true) {
			nextStage++;
			messageCounter = 0;
		}
	}

	/// <summary>
	/// Mirror of stage 5: hovering is freed and turning locked, with didTriggerS6 as the goal.
	/// </summary>
	public void doStage_6 ()
	{
		player.GetComponent<Move_Ship_Hover_Component> ().lockedHover = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = true;
		if (messageCounter == 2)
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = false;
		else
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;
		
		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		}
		
		//goto next stage
		if (messageCounter == 2 && didTriggerS6 == true) {
			nextStage++;
			messageCounter = 0;
		}
	}

	/// <summary>
	/// Both hovering and turning are free; the goal is didTriggerS7.
	/// </summary>
	public void doStage_7 ()
	{
		player.GetComponent<Move_Ship_Hover_Component> ().lockedHover = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = false;
		if (messageCounter == 2)
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = false;
		else
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;
		
		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		}
		
		//goto next stage
		if (messageCounter == 2 && didTriggerS7 == true) {
			nextStage++;
			messageCounter = 0;
		}
	}

	/// <summary>
	/// Thrust stays locked for the whole stage. Shooting unlocks once at counter 3, after the three
	/// messages, and the stage ends on the first step a shot is counted after that.
	/// </summary>
	public void doStage_8 ()
	{
		//reenable shooting (no longer locked)
		player.GetComponent<Move_Ship_Hover_Component> ().lockedHover = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;

		//unlock shooting at third message to shoot them now...
		if (messageCounter == 3 && shootingLocked == true)
			unlockShooting ();
		
		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		case 2:
			startMessageTimer (messageDisplayTime);
			break;
		}
		
		//goto next stage
		if (messageCounter == 3 && timesShot > 0) {
			nextStage++;
			messageCounter = 0;
		}
	}

	/// <summary>
	/// Five messages with thrust locked throughout; the stage ends at counter 5 once
	/// didDestroyObject_S9 is true.
	/// </summary>
	public void doStage_9 ()
	{
		player.GetComponent<Move_Ship_Hover_Component> ().lockedHover = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;
		
		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		case 2:
			startMessageTimer (messageDisplayTime);
			break;
		case 3:
			startMessageTimer (messageDisplayTime);
			break;
		case 4:
			startMessageTimer (messageDisplayTime);
			break;
		}
		
		//goto next stage
		if (messageCounter == 5 && didDestroyObject_S9 == true) {
			nextStage++;
			messageCounter = 0;
		}
	}

	/// <summary>
	/// Thrust frees at counter 3, after three messages, and the stage ends once gotEnergy_S10 is
	/// true.
	/// </summary>
	public void doStage_10 ()
	{
		player.GetComponent<Move_Ship_Hover_Component> ().lockedHover = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = false;
		if (messageCounter == 3)
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = false;
		else
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;
		
		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		case 2:
			startMessageTimer (messageDisplayTime);
			break;
		}
		
		//goto next stage
		if (messageCounter == 3 && gotEnergy_S10 == true) {
			nextStage++;
			messageCounter = 0;
		}
	}

	//last message in stage 10
	//player continues to move... (shows 3rd stage 10 message)
	public void doStage_11 ()
	{
		player.GetComponent<Move_Ship_Hover_Component> ().lockedHover = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = false;
		// Thrust frees at counter 5, after five messages. timesBoosted counts from the start of
		// this stage, so boosting held while the messages play also counts toward the 200.
		if (messageCounter == 5)
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = false;
		else
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;
		
		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		case 2:
			startMessageTimer (messageDisplayTime);
			break;
		case 3:
			startMessageTimer (messageDisplayTime);
			break;
		case 4:
			startMessageTimer (messageDisplayTime);
			break;
		}
		
		//goto next stage
		if (messageCounter == 5 && timesBoosted > 200) {
			nextStage++;
			messageCounter = 0;
		}
	}

	//kill velocity here...
	public void doStage_12 ()
	{
		player.GetComponent<Move_Ship_Hover_Component> ().lockedHover = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = false;
		// Set on every step of stage 12; no later stage here resets it.
		player.GetComponent<Move_Ship_Hover_Component> ().killVelocity = true;
		if (messageCounter == 3) {
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = false;
			// Energy is set to 25 only once, on the first step at counter 3; later steps leave the
			// amount alone.
			if (gaveEnergy == false) {
				gaveEnergy = true;
				player.GetComponent<Move_Ship_Hover_Component> ().energy_amount = 25;
			}
		} else
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;
		
		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		case 2:
			startMessageTimer (messageDisplayTime);
			break;
		}
		
		//goto next stage
		if (messageCounter == 3 && timesShielded > 0) {
			nextStage++;
			messageCounter = 0;
		}
	}

	public void doStage_13 ()
	{

		//turn blasters on here...
		player.GetComponent<Move_Ship_Hover_Component> ().lockedHover = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = false;

		// One-time setup on the first step of stage 13: energy is set to 100, and every
		// ShootingManager found is switched to blast.
		if (didActivateBlasters == false) {
			didActivateBlasters = true;

			//give some energy for blasting (we won't show the bar, just some stuff will say blast)
			player.GetComponent<Move_Ship_Hover_Component> ().energy_amount = 100;

			//set the shooting managers to blast objects here
			ShootingManager[] shootingManagers = null;
			shootingManagers = FindObjectsOfType (typeof(ShootingManager)) as ShootingManager[];
			foreach (ShootingManager ShootManage in shootingManagers) {	
				ShootManage.isBlast = true;

				//alternate left...
				if (didSetLeft_S13 == false) {
					// Only the first manager in the array gets isLeft; the flag then stays set, so
					// the others keep their own value.
					didSetLeft_S13 = true;
					ShootManage.isLeft = true;
				}
			}
		}

		//last location before going completly free
		if (messageCounter == 3)
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = false;
		else
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;
		
		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		case 2:
			startMessageTimer (messageDisplayTime);
			break;
		}
		
		//goto next stage
		if (messageCounter == 3 && timesBlasted_S13 > 0) {
			nextStage++;
			messageCounter = 0;
		}
	}

	//final stage for now...
	public void doStage_14 ()
	{
		// Before counter 6, thrust stays locked. At counter 6 it is no longer locked here, and
		// doneInstructions makes FixedUpdate free it on every step.
		player.GetComponent<Move_Ship_Hover_Component> ().lockedHover = false;
		player.GetComponent<Move_Ship_Hover_Component> ().lockedTurn = false;
		if (messageCounter == 6)
			doneInstructions = true;
		else
			player.GetComponent<Move_Ship_Hover_Component> ().lockedThrust = true;


		//no use for blasters now..
		if (messageCounter == 0) {
			// Runs on every step while the counter is 0, turning blast off on all ShootingManagers
			// found.
			ShootingManager[] shootingManagers = null;
			shootingManagers = FindObjectsOfType (typeof(ShootingManager)) as ShootingManager[];
			foreach (ShootingManager ShootManage in shootingManagers) {	
				ShootManage.isBlast = false;
			}
		}

		//show the message for the current messageCounter
		switch (messageCounter) {
		case 0:
			startMessageTimer (messageDisplayTime);
			break;
		case 1:
			startMessageTimer (messageDisplayTime);
			break;
		case 2:
			startMessageTimer (messageDisplayTime);
			break;
		case 3:
			startMessageTimer (messageDisplayTime);
			break;
		case 4:
			startMessageTimer (messageDisplayTime);
			break;
		case 5:
			startMessageTimer (messageDisplayTime);
			break;
		// Case 6 shows the final empty entry. After its timer the counter sits at 7 with no case,
		// and stage 14 has no exit, so the tutorial stays here.
		case 6:
			startMessageTimer (messageDisplayTime);
			break;
		}
	}
}
