/*
 * Drives the whole game through the Play helper and checks one job per test. Each test loads a
 * scene with Run's scene command or starts through Race, feeds it axis, key, mouse, trigger-enter,
 * trigger-stay and collision commands, and lets frames run. It then reads component fields by
 * object name and member path with Get, or searches the printed output. Later Run calls in a test
 * see the state the earlier ones left, so each test's steps must stay in their order. Text checks
 * depend on the lines the engine classes print for sounds, animations, explosions and level loads,
 * and on what a show command draws. Static fields, such as the menu's graphics level and the
 * select screen's choices, outlive a scene load, and the last tests rely on that.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// one test for each job of shared/JOBS.md, from the start's scenes and typed input
public class JobTests
{
	/// <summary>
	/// Counts non-overlapping literal matches. Regex.Escape makes characters such as '.', '(' and
	/// '"' in part match themselves, so each logged play of a clip counts once.
	/// </summary>
	static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	[Fact]
	public void Countdown_beeps_then_unlocks_and_starts_the_lap()
	{
		string start = Play.Run("scene race", "frames 1", "show");
		Assert.Contains("texture countdownTexture_0", start);
		Assert.True(Play.Get<bool>("Player", "Move_Ship_Hover_Component.lockControls"));
		string later = Play.Run("frames 199", "show");
		// The three low beeps may fall across both outputs, so they are counted over start and
		// later together. The single high beep must land in the later 199 frames, the same span in
		// which the controls unlock.
		Assert.Equal(3, Count(start + later, "clip_startlow plays"));
		Assert.Equal(1, Count(later, "clip_starthigh plays"));
		Assert.False(Play.Get<bool>("Player", "Move_Ship_Hover_Component.lockControls"));
		Assert.Contains("label \"Lap: 1 / 3\"", later);
		Assert.Contains("label \"Lap time:", later);
		// the lap timer starts once, when the controls unlock
		string lapTime = Regex.Match(Play.Run("frames 100", "show"), "Lap time: ([0-9.]+)").Groups[1].Value;
		// InvariantCulture makes the label's '.' parse as a decimal point whatever the machine's
		// culture. A value above 1.5 after 100 more frames shows the timer kept running from the
		// unlock.
		Assert.True(float.Parse(lapTime, System.Globalization.CultureInfo.InvariantCulture) > 1.5f);
	}

	[Fact]
	public void Hover_ship_accelerates_turns_strafes_and_hovers_over_the_track()
	{
		// Steering left before any thrust must already shift the ship below x = -1. The same axis
		// later turns the ship by more than 5 degrees of yaw.
		Play.Race("axis Horizontal -1", "frames 20", "axis Horizontal 0");
		Assert.True(Play.Get<Vector3>("Player", "Transform.position").x < -1);
		Play.Race("axis Accelerate 1", "frames 60");
		// Exact equality means the velocity must have reached 2 and stayed there within 60 frames
		// of full acceleration, not still be climbing.
		Assert.Equal(2f, Play.Get<float>("Player", "Move_Ship_Hover_Component.velocity"));
		Vector3 before = Play.Get<Vector3>("Player", "Transform.position");
		// The ship must have passed z = -440 while its height stays from 3.5 to 8.5.
		Assert.True(before.z > -440 && before.y >= 3.5f && before.y <= 8.5f);
		Assert.Contains("label \"120.000\"", Play.Run("show"));
		Assert.True(Play.Get<float>("sound_engine", "AudioSource.pitch") > 0.5f);
		Play.Run("axis Accelerate 0", "axis Strafe 1", "frames 5");
		Assert.True(Play.Get<Vector3>("Player", "Transform.position").x > before.x);
		Play.Run("axis Strafe 0", "axis HoverLift 1", "frames 20");
		// HoverLift held for 20 frames must lift the ship above 3.6.
		Assert.True(Play.Get<Vector3>("Player", "Transform.position").y > 3.6f);
		Play.Run("axis HoverLift 0", "axis Horizontal 1", "frames 20");
		Assert.True(Play.Get<Vector3>("Player", "Transform.eulerAngles").y > 5);
	}

	[Fact]
	public void Boost_speeds_up_on_energy_and_counts_its_time()
	{
		// Entering the energy pickup first fills the tank, so the boost has energy to draw on for
		// all 80 frames of Fire2.
		string output = Play.Race("enter Player energy_pickup", "axis Accelerate 1", "axis Fire2 1", "frames 80");
		Assert.Equal(EffectState.BOOST, Play.Get<EffectState>("Player", "EffectComponent.estate"));
		// effect_do_boost adds boostRate times the frame time each call and caps the sum with
		// Mathf.Min at 1, so 1 here means the ramp has finished.
		Assert.Equal(1f, Play.Get<float>("Player", "Move_Ship_Hover_Component.boostValue"));
		Assert.True(Play.Get<float>("Player", "Move_Ship_Hover_Component.velocity") > 2.5f);
		// decrementEnergy_Boost must have drawn the full tank below 95.
		Assert.True(Play.Get<float>("Player", "Move_Ship_Hover_Component.energy_amount") < 95);
		Assert.Contains("clip_boostStart plays", output);
		output = Play.Run("axis Fire2 0", "frames 2");
		Assert.Contains("clip_boostEnd plays", output);
		Assert.Contains("adding boost time: 1.3", output);
		// end_boost moves the state from BOOST back to NORMAL and plays the end clip only when the
		// state was BOOST.
		Assert.Equal(EffectState.NORMAL, Play.Get<EffectState>("Player", "EffectComponent.estate"));
		Play.Run("axis Fire2 1", "frames 30", "send Player setEnergy_none", "frames 1");
		// After the tank is emptied the value must read 0 within one frame. This matches
		// end_boost, which zeroes boostValue outright when energy_amount is 0 or less instead of
		// lowering it by boostRate per call.
		Assert.Equal(0f, Play.Get<float>("Player", "Move_Ship_Hover_Component.boostValue"));
		Play.Run("frames 30");
		// Thirty frames later the velocity must be back at the unboosted 2, to two decimals.
		Assert.Equal(2f, Play.Get<float>("Player", "Move_Ship_Hover_Component.velocity"), 2);
	}

	[Fact]
	public void Shield_drains_energy_and_ends()
	{
		// One frame of Shield starts it. effect_start_shield sets shieldTimer to shieldLength (1.5
		// by default), and while the state is SHIELD, FixedUpdate drains the move component's
		// energy every step.
		Play.Race("enter Player energy_pickup", "axis Shield 1", "frames 1", "axis Shield 0", "frames 10");
		Assert.Equal(EffectState.SHIELD, Play.Get<EffectState>("Player", "EffectComponent.estate"));
		// A full tank of 100 must read exactly 89 after these frames of shield, to two decimals.
		Assert.Equal(89f, Play.Get<float>("Player", "Move_Ship_Hover_Component.energy_amount"), 2);
		Play.Run("frames 100");
		// By now FixedUpdate has ended the shield, because shieldTimer reached 0 or the energy ran
		// out, and has set the state back to NORMAL.
		Assert.Equal(EffectState.NORMAL, Play.Get<EffectState>("Player", "EffectComponent.estate"));
	}

	[Fact]
	public void Lasers_and_blasts_fly_damage_a_box_and_count_it_destroyed()
	{
		string output = Play.Race("axis Fire1 1", "frames 1", "axis Fire1 0");
		Assert.Contains("clip_gunLeft_laser plays", output);
		Assert.True(Play.Get<float>("Player", "ShootingManager.cooldown") > 0);
		Vector3 shot = Play.Get<Vector3>("laser(Clone)", "Transform.position");
		Play.Run("collide laser(Clone) box 0 0 1", "frames 5");
		// One laser hit lowers the box from 10 to 8. The check of 10 after respawn confirms that
		// 10 is the health_full that Start saved.
		Assert.Equal(8, Play.Get<int>("box", "ObjectHealthManager.health"));
		Assert.True(Play.Get<Vector3>("laser(Clone)", "Transform.position").z > shot.z);
		Play.Run("enter Player energy_pickup", "frames 15", "axis Fire1 1", "frames 1", "axis Fire1 0");
		// Firing the blast on a tank just filled to 100 must leave 90.
		Assert.Equal(90f, Play.Get<float>("Player", "Move_Ship_Hover_Component.energy_amount"));
		// The blast takes health to 0 or below. DamageHealth then calls add_playerPewPew on every
		// ScoreManager, spawns the energy prefab at the box, hides its renderer and collider, and
		// stamps the time.
		Play.Run("collide box blast(Clone) 0 0 -1");
		Assert.False(Play.Get<bool>("box", "Renderer.enabled"));
		Assert.Equal(1, Play.Get<int>("Player", "ScoreManager.numBoxesDestroyed_lap"));
		// The energy unit is created at the box's transform position, which the box keeps while
		// hidden.
		Assert.Equal(GameObject.Find("box").transform.position, Play.Get<Vector3>("energy_unit(Clone)", "Transform.position"));
		Play.Run("send Player setEnergy_none", "enter Player energy_unit(Clone)");
		Assert.Equal(100f, Play.Get<float>("Player", "Move_Ship_Hover_Component.energy_amount"));
		Play.Run("frames 130");
		// Within 130 more frames both shots must be gone, so GameObject.Find gives null for them.
		Assert.Null(GameObject.Find("laser(Clone)"));
		Assert.Null(GameObject.Find("blast(Clone)"));
		Play.Run("frames 480");
		// ObjectHealthManager.Update restores the box only once strictly more than timeRespawn
		// seconds of real time have passed since timestamp_destroyed. It then sets the stamp back
		// to -1, refills health from health_full, and turns the renderer and collider back on.
		Assert.True(Play.Get<bool>("box", "Renderer.enabled"));
		Assert.Equal(10, Play.Get<int>("box", "ObjectHealthManager.health"));
	}

	[Fact]
	public void Pickups_fill_energy_add_score_hide_and_come_back()
	{
		string output = Play.Race("enter Player energy_pickup", "enter Player point_pickup");
		Assert.Equal(100f, Play.Get<float>("Player", "Move_Ship_Hover_Component.energy_amount"));
		Assert.Equal(300f, Play.Get<float>("Player", "ScoreManager.lap_score"));
		Assert.Equal(2, Count(output, "clip_pickup plays"));
		Assert.False(Play.Get<bool>("point_pickup", "Renderer.enabled"));
		// Both pickups must stay hidden through 590 frames and be back after 20 more, so their
		// return falls inside that window.
		Play.Run("frames 590");
		Assert.False(Play.Get<bool>("energy_pickup", "Renderer.enabled"));
		Play.Run("frames 20");
		Assert.True(Play.Get<bool>("energy_pickup", "Renderer.enabled"));
		Assert.True(Play.Get<bool>("point_pickup", "Renderer.enabled"));
	}

	[Fact]
	public void Bump_pushes_back_rocks_counts_and_angers_the_portrait()
	{
		// After 30 frames of thrust, the ship is collided with the stopper along 0 0 -1.
		Play.Race("axis Accelerate 1", "frames 30", "collide Player obstruction_stopper 0 0 -1");
		Assert.Equal(erocking.FRONTBACK, Play.Get<erocking>("Player", "Ship_Bump.rockState"));
		// A head-on bump must rock the ship front to back, turn its velocity negative, and count
		// one bump for the lap.
		Assert.True(Play.Get<float>("Player", "Move_Ship_Hover_Component.velocity") < 0);
		Assert.Equal(1, Play.Get<int>("Player", "ScoreManager.num_bumps_lap"));
		Assert.Contains("texture monkeyAngry_0", Play.Run("frames 20", "show"));
	}

	[Fact]
	public void Three_laps_finish_the_race_with_its_stats()
	{
		Play.Race("enter Player point_pickup");
		// Each lap enters trigger A then trigger B and then waits 60 frames. Three such rounds
		// must finish the race.
		for (int lap = 0; lap < 3; lap++) Play.Run("enter Player trigger_lapPair_A", "enter Player trigger_lapPair_B", "frames 60");
		Assert.True(Play.Get<bool>("Player", "LapManager.finishedRace"));
		Assert.True(Play.Get<bool>("Player", "ShootingManager.lockShooting"));
		Assert.True(Play.Get<bool>("Player", "Move_Ship_Hover_Component.lockControls"));
		Assert.True(Play.Get<bool>("finish_menu(Clone)", "MainMenu.visible"));
		string shown = Play.Run("show");
		Assert.Contains("Final score: 9300", shown);
		Assert.Contains("Lap: 3  time: 1.000", shown);
		Assert.Contains("Don't scratch the paint! x3", shown);
		Assert.Contains("texture monkeyHappy_0", shown);
		// Once the race is finished, the running lap counter label must no longer be drawn.
		Assert.DoesNotContain("Lap: 3 / 3", shown);
	}

	[Fact]
	public void Portal_flies_the_ship_and_the_track_trigger_brings_it_back()
	{
		Play.Race("enter Player trigger_ToPortal");
		Assert.Equal(emove_mode.FLY, Play.Get<emove_mode>("Player", "ShipControls.move_mode"));
		// The portal trigger switches the ship to fly mode, places it at (0, 300, 0) and enables
		// the fly camera.
		Assert.Equal(new Vector3(0, 300, 0), Play.Get<Vector3>("Player", "Transform.position"));
		Assert.True(Play.Get<bool>("fly_camera", "Camera.enabled"));
		Play.Run("axis Accelerate 1", "axis Vertical 1", "frames 10");
		Vector3 flown = Play.Get<Vector3>("Player", "Transform.position");
		// Ten frames of Accelerate with Vertical held must carry the ship past x = -100 and above
		// 300. Meanwhile the velocity bar's level drops below 1.
		Assert.True(flown.x < -100 && flown.y > 300);
		Assert.True(Play.Get<float>("bar_velocity", "AddBar.level") < 1);
		Play.Run("axis Vertical 0", "axis Horizontal 1", "key P down", "frames 10");
		// Holding P while steering must start a roll, seen as a positive roll_timeElapsed.
		Assert.True(Play.Get<float>("Player", "Move_Ship_Fly_Component.roll_timeElapsed") > 0);
		Play.Run("key P up", "axis Horizontal 0", "enter Player trigger_ToTrack");
		Assert.Equal(emove_mode.HOVER, Play.Get<emove_mode>("Player", "ShipControls.move_mode"));
		// The track trigger must put the ship back in hover mode at (0, 8.5, -300) with a yaw of
		// 90 degrees, and enable the hover camera again.
		Assert.Equal(new Vector3(0, 8.5f, -300), Play.Get<Vector3>("Player", "Transform.position"));
		Assert.Equal(90f, Play.Get<Vector3>("Player", "Transform.eulerAngles").y, 2);
		Assert.True(Play.Get<bool>("hover_camera", "Camera.enabled"));
	}

	[Fact]
	public void Warp_tunnel_boosts_on_full_energy_until_its_end()
	{
		string output = Play.Race("enter Player trigger_boostWarpStart", "stay Player trigger_boostWarp", "frames 5");
		Assert.True(Play.Get<bool>("Player", "Move_Ship_Hover_Component.doSimulateKey_U"));
		Assert.True(Play.Get<bool>("Player", "Move_Ship_Hover_Component.boosting"));
		// While the warp boost runs, energy must stay at 100 to whole units.
		Assert.Equal(100f, Play.Get<float>("Player", "Move_Ship_Hover_Component.energy_amount"), 0);
		Assert.Contains("clip_boostStart plays", output);
		Play.Run("enter Player trigger_boostWarpEnd", "frames 2");
		// The end trigger must clear both the simulated boost key and the warp flag within two
		// frames.
		Assert.False(Play.Get<bool>("Player", "Move_Ship_Hover_Component.doSimulateKey_U"));
		Assert.False(Play.Get<bool>("Player", "Move_Ship_Hover_Component.warpBoosting"));
	}

	[Fact]
	public void Falling_off_the_track_locks_the_ship_and_explodes_it()
	{
		// 520 frames of full thrust must carry the ship off the stage. The ship is then locked,
		// shooting is locked, and the HUD background is hidden.
		Play.Race("axis Accelerate 1", "frames 520");
		Assert.True(Play.Get<bool>("Player", "Move_Ship_Hover_Component.fellOffStage"));
		Assert.True(Play.Get<bool>("Player", "Move_Ship_Hover_Component.lockControls"));
		Assert.True(Play.Get<bool>("Player", "ShootingManager.lockShooting"));
		Assert.False(Play.Get<bool>("hud_background", "Renderer.enabled"));
		string output = Play.Run("frames 200");
		Assert.Contains("clip_boom plays", output);
		// This is the line Detonator.Explode logs, so the ship's explosion has been set off.
		Assert.Contains("explosion: Player exploded", output);
		Assert.False(Play.Get<bool>("model", "Renderer.enabled"));
		Assert.True(Play.Get<bool>("finish_menu(Clone)", "MainMenu.visible"));
	}

	[Fact]
	public void Insta_kill_in_fly_mode_explodes_the_ship()
	{
		Play.Race("enter Player trigger_ToPortal", "enter Player trigger_InstaKill");
		Assert.True(Play.Get<bool>("Player", "Move_Ship_Fly_Component.lockControls"));
		// Hitting the insta-kill trigger in fly mode locks that component and must also end in the
		// explosion log within 200 frames.
		Assert.Contains("explosion: Player exploded", Play.Run("frames 200"));
	}

	[Fact]
	public void Hud_bars_fill_from_the_ship_follow_it_and_drop_when_killed()
	{
		Play.Race("enter Player energy_pickup", "axis Fire2 1", "frames 60", "axis Fire2 0");
		float energy = Play.Get<float>("Player", "Move_Ship_Hover_Component.energy_amount");
		// The energy bar's level is the used share of the tank, 1 - energy / 100. At 60 energy it
		// reads 0.4. It is checked to three decimals.
		Assert.Equal(1 - energy / 100, Play.Get<float>("bar_energy", "AddBar.level"), 3);
		Vector3 ship = Play.Get<Vector3>("Player", "Transform.position");
		Vector3 sprite = Play.Get<Vector3>("bar_energy", "AddBar.sprite.transform.position");
		// The bar sprite must sit 10 units ahead of the ship along z.
		Assert.Equal(ship.z + 10, sprite.z, 1);
		// UIBars.killAll calls kill on every AddBar in its array. One frame later the energy bar
		// must have a flicker timer running.
		Play.Run("send Player killAll", "frames 1");
		Assert.True(Play.Get<float>("bar_energy", "BarMaster.holoFlickerTimer") > 0);
		Play.Run("frames 90");
		// After 90 more frames the velocity bar must be emptied to a max of 0 and its sprite
		// hidden.
		Assert.Equal(0f, Play.Get<float>("bar_velocity", "AddBar.max"));
		Assert.False(Play.Get<bool>("bar_velocity", "AddBar.sprite.renderer.enabled"));
	}

	[Fact]
	public void Pause_stops_time_shows_its_buttons_and_resumes()
	{
		// Each press of JoystickButton7 is a down and an up, one frame each. The first press
		// pauses the game.
		Play.Race("axis Accelerate 1", "frames 10", "key JoystickButton7 down", "frames 1", "key JoystickButton7 up", "frames 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Get<bool>("pause_menu(Clone)", "MainMenu.visible"));
		Vector3 paused = Play.Get<Vector3>("Player", "Transform.position");
		Play.Run("frames 10");
		// With timeScale at 0, ten frames must leave the ship exactly where it was.
		Assert.Equal(paused, Play.Get<Vector3>("Player", "Transform.position"));
		Play.Run("key JoystickButton7 down", "frames 1", "key JoystickButton7 up", "frames 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Get<bool>("pause_menu(Clone)", "MainMenu.visible"));
	}

	[Fact]
	public void Cameras_follow_the_ship_and_widen_with_speed()
	{
		Play.Race("frames 1");
		float resting = Play.Get<float>("hover_camera", "Camera.fieldOfView");
		Play.Run("axis Accelerate 1", "frames 60");
		// Sixty frames of thrust must widen the hover camera's view by more than 10 degrees.
		Assert.True(Play.Get<float>("hover_camera", "Camera.fieldOfView") > resting + 10);
		Vector3 paddle = Play.Get<Vector3>("paddle", "Transform.position");
		// The hover camera must trail the paddle by 5 units along z, checked to whole units.
		Assert.Equal(paddle.z - 5, Play.Get<Vector3>("hover_camera", "Transform.position").z, 0);
		// Camera.main returns the first enabled camera tagged MainCamera. So before the portal it
		// must be the hover camera, and one frame after it the fly camera.
		Assert.Same(Camera.main, GameObject.Find("hover_camera").camera);
		Play.Run("enter Player trigger_ToPortal", "frames 1");
		Assert.Same(Camera.main, GameObject.Find("fly_camera").camera);
		Vector3 ship = Play.Get<Vector3>("Player", "Transform.position");
		// The fly camera must sit 6 units behind the ship along x.
		Assert.Equal(ship.x - 6, Play.Get<Vector3>("fly_camera", "Transform.position").x, 0);
	}

	[Fact]
	public void Black_screen_shows_static_then_its_frames_before_the_camera()
	{
		Play.Race("send BlackScreen activate", "frames 5");
		// After 5 frames the sprite must show static frame 4 and sit within 1 unit of the main
		// camera. Twenty frames later it must show the first of its own frames.
		Assert.Equal("staticTex_4", Play.Get<Texture>("BlackScreen", "BlackScreen.sprite.renderer.material.mainTexture").name);
		Vector3 sprite = Play.Get<Vector3>("BlackScreen", "BlackScreen.sprite.transform.position");
		Assert.True(Vector3.Distance(sprite, Camera.main.transform.position) < 1);
		Play.Run("frames 20");
		Assert.Equal("textures_1", Play.Get<Texture>("BlackScreen", "BlackScreen.sprite.renderer.material.mainTexture").name);
	}

	[Fact]
	public void Ai_seeks_its_waypoints_and_finishes_after_three_laps()
	{
		// "Go!" must not appear in the first 185 frames of the race but must appear within the
		// next 15.
		Assert.DoesNotContain("Go!", Play.Run("scene race", "frames 185"));
		string output = Play.Run("frames 15");
		Assert.Contains("Go!", output);
		Assert.True(Play.Get<Vector3>("AI_racer", "Transform.position").z > -450);
		Play.Run("enter AI_racer waypoint_0", "frames 1");
		// Entering waypoint_0 must aim the agent at waypoint_1's position.
		Assert.Equal(GameObject.Find("waypoint_1").transform.position, Play.Get<Vector3>("AI_racer", "NavMeshAgent.destination"));
		// Four waypoints per lap for three laps gives 12 entries in order. The output of the last
		// entry must log that the ship finished.
		for (int lap = 0; lap < 3; lap++)
			for (int i = 0; i < 4; i++) output = Play.Run("enter AI_racer waypoint_" + i);
		Assert.Contains("Ship finished", output);
		// with no wait set, it sets off at once
		Play.Run("scene race");
		GameObject.Find("AI_racer").GetComponent<Seek>().timeToStart = 0;
		// Two frames must pass with no exception printed, and the agent must already be aimed at
		// waypoint_0.
		Assert.DoesNotContain("Exception", Play.Run("frames 2"));
		Assert.Equal(GameObject.Find("waypoint_0").transform.position, Play.Get<Vector3>("AI_racer", "NavMeshAgent.destination"));
	}

	[Fact]
	public void Ai_portal_moves_the_racer_to_its_end_point()
	{
		Assert.Contains("Hit Teleport", Play.Run("scene race", "enter AI_racer ai_portal_start"));
		// The portal start trigger must log the teleport, place the racer at (20, 8.5, -120) and
		// leave its agent enabled.
		Assert.Equal(new Vector3(20, 8.5f, -120), Play.Get<Vector3>("AI_racer", "Transform.position"));
		Assert.True(Play.Get<bool>("AI_racer", "NavMeshAgent.enabled"));
	}

	[Fact]
	public void Ai_override_follows_the_bezier_markers_and_rejoins_the_navmesh()
	{
		Play.Run("scene race", "enter AI_racer override_0", "frames 5");
		// On the override curve the agent is off. Five frames in, the racer must be past x = 20
		// with z between 0 and 40. After 40 more frames it must rest at (20, 8.5, 80).
		Assert.False(Play.Get<bool>("AI_racer", "NavMeshAgent.enabled"));
		Vector3 onCurve = Play.Get<Vector3>("AI_racer", "Transform.position");
		Assert.True(onCurve.x > 20 && onCurve.z > 0 && onCurve.z < 40);
		Play.Run("frames 40");
		Assert.Equal(new Vector3(20, 8.5f, 80), Play.Get<Vector3>("AI_racer", "Transform.position"));
		// Entering override_4 must log that the navmesh is on and re-enable the agent.
		Assert.Contains("navmesh on", Play.Run("enter AI_racer override_4"));
		Assert.True(Play.Get<bool>("AI_racer", "NavMeshAgent.enabled"));
	}

	[Fact]
	public void Gamepad_tutorial_runs_its_fourteen_stages()
	{
		Play.Run("scene tutorial", "frames 1");
		Assert.Equal("So you wanna learn to compete in the Space Circuits hunh...", Play.Get<string>("tutorial_text", "TextMesh.text"));
		// The gamepad tutorial must not put a GUITexture on the touch GUI object.
		Assert.Null(GameObject.Find("touch_gui").GetComponent(typeof(GUITexture)));
		// There are thirteen input sets, one for each of stages 1 to 13. In the ninth set, five
		// laser hits at 2 damage each take the box from 10 to 0. DamageHealth then sets
		// didDestroyObject_S9 on every TutorialManager and leaves the energy_unit that the tenth
		// set enters.
		string[][] stages = {
			new[] { "frames 400", "axis Strafe -1", "frames 5", "axis Strafe 1", "frames 5", "axis Strafe 0" },
			new[] { "frames 300", "axis Vertical 1", "frames 5", "axis Vertical -1", "frames 5", "axis Vertical 0" },
			new[] { "frames 300", "enter Player beacon(Clone)" },
			new[] { "frames 900", "axis Accelerate 1", "frames 1", "axis Accelerate 0" },
			new[] { "frames 300", "enter Player trigger_tutS5" },
			new[] { "frames 300", "enter Player trigger_tutS6" },
			new[] { "frames 300", "enter Player trigger_tutS7" },
			new[] { "frames 400", "axis Fire1 1", "frames 1", "axis Fire1 0" },
			new[] { "frames 30", "collide laser(Clone) box 0 0 1", "collide laser(Clone) box 0 0 1", "collide laser(Clone) box 0 0 1", "collide laser(Clone) box 0 0 1", "collide laser(Clone) box 0 0 1", "frames 700" },
			new[] { "frames 400", "enter Player energy_unit(Clone)" },
			new[] { "frames 700", "axis Fire2 1", "frames 210", "axis Fire2 0" },
			new[] { "frames 400", "axis Shield 1", "frames 1", "axis Shield 0" },
			new[] { "frames 400", "axis Fire1 1", "frames 1", "axis Fire1 0" },
		};
		for (int i = 0; i < stages.Length; i++)
		{
			// Before each set, nextStage must equal the stage about to be played, i + 1. After the
			// last of the 13 sets it reads 14.
			Assert.Equal(i + 1, Play.Get<int>("Player", "TutorialManager.nextStage"));
			Play.Run(stages[i]);
			Play.Run("frames 5");
		}
		Assert.Equal(14, Play.Get<int>("Player", "TutorialManager.nextStage"));
		Play.Run("frames 900");
		// 900 frames after the last stage, the instructions must be done and the thrust unlocked.
		Assert.True(Play.Get<bool>("Player", "TutorialManager.doneInstructions"));
		Assert.False(Play.Get<bool>("Player", "Move_Ship_Hover_Component.lockedThrust"));
	}

	[Fact]
	public void Touch_prompt_follows_the_checkpoint_state_machine()
	{
		Assert.Contains("box \"drag one finger to move your craft\"", Play.Run("scene tutorial", "frames 1", "show"));
		// State 23 must show the hover prompt. Sending 22 afterwards must leave CurrentState at
		// HOVER.
		Assert.Contains("box \"hover your fingers to adjust thrust\"", Play.Run("send Player stateMachine 23", "frames 1", "show"));
		Play.Run("send Player stateMachine 22");
		Assert.Equal(TutorialManager.TutState.HOVER, Play.Get<TutorialManager.TutState>("Player", "TutorialManager.CurrentState"));
	}

	[Fact]
	public void Rail_ship_rides_the_bead_segment_by_segment()
	{
		Play.Run("scene rails", "axis Accelerate 1", "frames 30");
		Vector3 riding = Play.Get<Vector3>("Player", "Transform.position");
		Assert.True(riding.z > 10 && riding.z < 50);
		// On the rails, the paddle must share the ship's exact position.
		Assert.Equal(riding, Play.Get<Vector3>("paddle", "Transform.position"));
		Play.Run("frames 100");
		// After 100 more frames the ship must be on segment 1.
		Assert.Equal(1, Play.Get<int>("Player", "Track_Rail.cur_segment"));
		Play.Run("axis Horizontal 1", "frames 10");
		// Steering right on the rail must yaw the ship by more than 1 degree.
		Assert.True(Play.Get<Vector3>("Player", "Transform.eulerAngles").y > 1);
	}

	[Fact]
	public void Main_menu_buttons_light_and_load_their_levels()
	{
		Play.Run("scene menu", "axis Vertical 1", "frames 1", "axis Vertical 0");
		Assert.Equal(1, MainMenuButton());
		GraphicsLevel before = MainMenu.graphics;
		Play.Run("key JoystickButton0 down", "frames 1", "key JoystickButton0 up", "frames 1");
		// Pressing JoystickButton0 on button 1 must switch the static graphics level, and the
		// button's texture shows which level is set.
		Assert.NotEqual(before, MainMenu.graphics);
		bool low = MainMenu.graphics == GraphicsLevel.LOW;
		Assert.Equal(low ? "texture2" : "texture", Play.Get<Texture>("GRAPHICS", "MainMenu.sprite.renderer.material.mainTexture").name);
		Play.Run("scene race");
		// The race scene reads the static level: its hover camera's far clip must be 2000 on LOW
		// and 10000 otherwise.
		Assert.Equal(low ? 2000f : 10000f, Play.Get<float>("hover_camera", "Camera.farClipPlane"));
		Play.Run("scene menu");
		// A click at screen pixel 640, 576 must load the space menu scene and move the highlight
		// to button 0. A click at 640, 144 must quit.
		Assert.Contains("level: loading scene_menu_space", Play.Run("mouse 640 576 down", "frames 1", "mouse 640 576 up"));
		Assert.Equal(0, MainMenuButton());
		Assert.Contains("application: quit", Play.Run("mouse 640 144 down", "frames 1", "mouse 640 144 up"));
	}

	/// <summary>
	/// Reads the index of the highlighted menu button from the START object's MainMenu.
	/// </summary>
	static int MainMenuButton() { return Play.Get<int>("START", "MainMenu.buttonOn"); }

	[Fact]
	public void Ship_and_stage_select_remembers_the_choices()
	{
		Play.Run("scene select", "frames 1", "axis Horizontal 1", "frames 1", "axis Horizontal 0", "frames 3");
		// One step right must select DOG. Hovering the mouse at pixel 453, 266 for 4 frames must
		// then select CAT.
		Assert.Equal(RacerCategory.DOG, ShipSelectButton.shipSelected);
		Play.Run("mouse 453 266", "frames 4");
		Assert.Equal(RacerCategory.CAT, ShipSelectButton.shipSelected);
		Assert.Contains("animation: Main Camera plays camera_to_stages", Play.Run("key JoystickButton0 down", "frames 1", "key JoystickButton0 up", "frames 1"));
		// finishThatEnablin is sent after the camera move to the stage list; one step left must
		// then pick TUTORIAL.
		Play.Run("send \"Main Camera\" finishThatEnablin", "axis Horizontal -1", "frames 1", "axis Horizontal 0", "frames 2");
		Assert.Equal(StageCategory.TUTORIAL, ShipSelectButton.stageSelected);
		Assert.Contains("level: loading alpha_tutorial", Play.Run("key JoystickButton0 down", "frames 1", "key JoystickButton0 up"));
		Assert.Contains("level: loading menu", Play.Run("key JoystickButton1 down", "frames 1", "key JoystickButton1 up"));
		// shipSelected and stageSelected are static, so the CAT choice carries into the race
		// scene. It shows the cat portrait, the player model gets the first of the
		// differentTextures and the AI racer the second.
		Assert.Contains("texture catNormal_0", Play.Run("scene race", "frames 1", "show"));
		Assert.Equal("differentTextures_1", Play.Get<Texture>("model", "Renderer.material.mainTexture").name);
		Assert.Equal("differentTextures_2", Play.Get<Texture>("AI_racer", "Renderer.material.mainTexture").name);
	}
}
