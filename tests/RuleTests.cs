/*
 * Drives the game through typed commands and then reads fields off named objects to check lap
 * counting, scoring, boost, shield, guns, bumps, AI routing, rails, portraits, the tutorial and
 * the menu. Play.Race selects the monkey ship and runs 200 frames before its own steps, so those
 * steps act after the countdown. Console output is captured and searched for logged sound and
 * message names. Tests run one at a time, because they share the console, the selected ship and
 * the loaded scene.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// the rules and branches that the jobs rest on
public class RuleTests
{
	/// <summary>
	/// Lap count is the length of the laps field on the Player's LapManager.
	/// </summary>
	static int Laps() { return Play.Get<int>("Player", "LapManager.laps.length"); }

	[Fact]
	public void Lap_ends_on_pair_A_then_B_but_not_B_then_A_nor_A_twice()
	{
		// Each Play.Race call runs "scene race" again first. Only A then B may count a lap, while
		// B then A and A twice must leave 0.
		Play.Race("enter Player trigger_lapPair_B", "enter Player trigger_lapPair_A", "frames 2");
		Assert.Equal(0, Laps());
		Play.Race("enter Player trigger_lapPair_A", "frames 2", "enter Player trigger_lapPair_A", "frames 2");
		Assert.Equal(0, Laps());
		Play.Race("enter Player trigger_lapPair_A", "enter Player trigger_lapPair_B", "frames 2");
		Assert.Equal(1, Laps());
	}

	[Fact]
	public void Track_trigger_ends_a_lap_only_where_lap_pairs_are_not_used()
	{
		// The trigger that counts no lap in the race scene must count one in the space scene.
		Play.Race("enter Player trigger_ToTrack", "frames 2");
		Assert.Equal(0, Laps());
		Play.Run("scene space", "frames 200", "enter Player trigger_ToTrack", "frames 2");
		Assert.Equal(1, Laps());
	}

	[Fact]
	public void Achievements_need_their_thresholds()
	{
		Play.Run("scene race");
		ScoreManager score = GameObject.Find("Player").GetComponent<ScoreManager>();
		// Four shots, four bumps and 19.9 boost seconds fall short, so the track score stays 0.
		for (int i = 0; i < 4; i++) { score.add_playerPewPew(); score.add_playerBump(); }
		score.add_timeBoostLap(19.9f);
		score.compile_lap_score();
		Assert.Equal(0f, score.get_score_track());
		// Five more of each and 20 boost seconds reach 3500, with the first two achievements
		// earned once and the third flagged poop at zero times.
		for (int i = 0; i < 5; i++) { score.add_playerPewPew(); score.add_playerBump(); }
		score.add_timeBoostLap(20);
		score.compile_lap_score();
		Assert.Equal(3500f, score.get_score_track());
		List<achievementData> got = new List<achievementData>();
		foreach (achievementData a in score.getAchievements()) got.Add(a);
		Assert.Equal(1, got[0].times);
		Assert.Equal(1, got[1].times);
		Assert.Equal(0, got[2].times);
		Assert.True(got[2].poop);
		// Compiling again with no new calls adds 3000, from 3500 to 6500.
		score.compile_lap_score();
		Assert.Equal(6500f, score.get_score_track());
	}

	[Fact]
	public void Boost_needs_energy_and_ends_when_it_runs_out()
	{
		// With no energy, holding Fire2 must leave the effect NORMAL, the boost value 0 and no
		// boost start sound.
		string output = Play.Race("axis Fire2 1", "frames 10");
		Assert.Equal(EffectState.NORMAL, Play.Get<EffectState>("Player", "EffectComponent.estate"));
		Assert.Equal(0f, Play.Get<float>("Player", "Move_Ship_Hover_Component.boostValue"));
		Assert.DoesNotContain("clip_boostStart", output);
		// Fire2 stays held, so a pickup starts the boost. Emptying the energy must stop it and log
		// the added time and the end sound.
		Play.Run("enter Player energy_pickup", "frames 10");
		Assert.True(Play.Get<bool>("Player", "Move_Ship_Hover_Component.boosting"));
		output = Play.Run("send Player setEnergy_none", "frames 2");
		Assert.False(Play.Get<bool>("Player", "Move_Ship_Hover_Component.boosting"));
		Assert.Contains("adding boost time", output);
		Assert.Contains("clip_boostEnd", output);
	}

	[Fact]
	public void Shield_needs_energy_outlasts_a_boost_and_does_not_restart_while_up()
	{
		// Shield with no energy stays NORMAL. After a pickup, 60 held frames and 35 released ones
		// must see it end.
		Play.Race("axis Shield 1", "frames 5");
		Assert.Equal(EffectState.NORMAL, Play.Get<EffectState>("Player", "EffectComponent.estate"));
		Play.Run("enter Player energy_pickup", "frames 60", "axis Shield 0", "frames 35");
		Assert.Equal(EffectState.NORMAL, Play.Get<EffectState>("Player", "EffectComponent.estate"));
		// With full energy, one frame of Shield raises it, and 30 frames of Fire2 must neither
		// drop it nor start a boost.
		string output = Play.Run("send Player setEnergy_full", "axis Shield 1", "frames 1", "axis Shield 0", "axis Fire2 1", "frames 30");
		Assert.Equal(EffectState.SHIELD, Play.Get<EffectState>("Player", "EffectComponent.estate"));
		Assert.DoesNotContain("clip_boostStart", output);
	}

	[Fact]
	public void Hidden_pickups_give_nothing()
	{
		// Two entries into point_pickup must total 300, and a second energy_pickup after emptying
		// must leave energy at 0.
		Play.Race("enter Player point_pickup", "enter Player point_pickup", "enter Player energy_pickup", "send Player setEnergy_none", "enter Player energy_pickup");
		Assert.Equal(300f, Play.Get<float>("Player", "ScoreManager.lap_score"));
		Assert.Equal(0f, Play.Get<float>("Player", "Move_Ship_Hover_Component.energy_amount"));
	}

	[Fact]
	public void Overheated_guns_stop_until_they_cool()
	{
		// 120 frames of Fire1 give exactly 5 left laser shots and set launchNeedsEnergy. The next
		// 40 frames fire none, and within 150 more the guns recover.
		string output = Play.Race("axis Fire1 1", "frames 120");
		Assert.Equal(5, Regex.Matches(output, "clip_gunLeft_laser").Count);
		Assert.True(Play.Get<bool>("Player", "ShootingManager.launchNeedsEnergy"));
		output = Play.Run("frames 40");
		Assert.DoesNotContain("clip_gunLeft_laser", output);
		output = Play.Run("frames 150");
		Assert.Contains("overheat recovered...", output);
		Assert.Contains("clip_gunLeft_laser", output);
	}

	[Fact]
	public void Bump_side_comes_from_the_contact_normal()
	{
		Play.Race();
		// Each normal is a unit vector, since 0.6² + 0.8² = 1. It pairs with the rock state and
		// the sideways sign at its index: 0 for front and back hits, -1 for x = -0.8 and +1 for x
		// = 0.8.
		string[] normals = { "0 0 -1", "0.6 0 0.8", "-0.8 0 -0.6", "0.8 0 0.6" };
		erocking[] rocks = { erocking.FRONTBACK, erocking.BACKFRONT, erocking.RIGHTLEFT, erocking.LEFTRIGHT };
		int[] pushedAside = { 0, 0, -1, 1 };
		for (int i = 0; i < normals.Length; i++)
		{
			float x = Play.Get<Vector3>("Player", "Transform.position").x;
			Play.Run("collide Player obstruction_stopper " + normals[i]);
			Assert.Equal(rocks[i], Play.Get<erocking>("Player", "Ship_Bump.rockState"));
			Assert.Equal(pushedAside[i], System.Math.Sign(Play.Get<Vector3>("Player", "Transform.position").x - x));
		}
		// After the hits the ship must be reversing, and forward again 40 frames later.
		Assert.Equal(evelocity_direction.REVERSE, Play.Get<evelocity_direction>("Player", "Move_Ship_Hover_Component.velocityDirection"));
		Play.Run("frames 40");
		Assert.Equal(evelocity_direction.FORWARD, Play.Get<evelocity_direction>("Player", "Move_Ship_Hover_Component.velocityDirection"));
	}

	[Fact]
	public void Finish_portrait_is_the_selected_racers()
	{
		// The badger is chosen before the scene loads, so three lap pairs must end on its happy
		// portrait.
		ShipSelectButton.shipSelected = RacerCategory.BADGER;
		Play.Run("scene race", "frames 200");
		for (int lap = 0; lap < 3; lap++) Play.Run("enter Player trigger_lapPair_A", "enter Player trigger_lapPair_B", "frames 60");
		Assert.Contains("texture badgerHappy_0", Play.Run("show"));
	}

	[Fact]
	public void Ai_counts_waypoints_in_order_loops_its_route_and_rides_each_override_from_its_start()
	{
		// Waypoint 1 is skipped, so no checkpoint or finish may be logged.
		string output = Play.Run("scene race", "enter AI_racer waypoint_0", "enter AI_racer waypoint_2", "enter AI_racer waypoint_3");
		Assert.DoesNotContain("Checkpoint 2", output);
		Assert.DoesNotContain("finished", output);
		// After the countdown, reaching waypoint_3 must send the agent back to waypoint_0.
		Play.Run("frames 200", "enter AI_racer waypoint_3", "frames 1");
		Assert.Equal(GameObject.Find("waypoint_0").transform.position, Play.Get<Vector3>("AI_racer", "NavMeshAgent.destination"));
		// Entering override_0 after override_4 must place the racer at override_0.
		Play.Run("enter AI_racer override_0", "frames 30", "enter AI_racer override_4", "enter AI_racer override_0", "frames 1");
		Assert.Equal(GameObject.Find("override_0").transform.position, Play.Get<Vector3>("AI_racer", "Transform.position"));
	}

	[Fact]
	public void Rail_ship_holds_at_the_rails_end()
	{
		// 600 frames of throttle reach segment 2. Ten more must neither move the ship nor log an
		// exception.
		string output = Play.Run("scene rails", "axis Accelerate 1", "frames 600");
		Vector3 end = Play.Get<Vector3>("Player", "Transform.position");
		Assert.Equal(2, Play.Get<int>("Player", "Track_Rail.cur_segment"));
		output += Play.Run("frames 10");
		Assert.Equal(end, Play.Get<Vector3>("Player", "Transform.position"));
		Assert.DoesNotContain("Exception", output);
	}

	[Fact]
	public void Falling_portraits_go_worried_then_bsod_then_stay()
	{
		Play.Race("axis Accelerate 1", "frames 400");
		List<string> seen = new List<string>();
		for (int i = 0; i < 350; i++)
		{
			// Each frame, the portrait is the texture name drawn at an x starting with 32. Static
			// frames are skipped, repeats are collapsed, and no match counts as none.
			Match m = Regex.Match(Play.Run("frames 1", "show"), "texture (\\w+?)_\\d+ at \\(32");
			string portrait = m.Success ? m.Groups[1].Value : "none";
			if (portrait != "staticTexture" && (seen.Count == 0 || seen[seen.Count - 1] != portrait)) seen.Add(portrait);
		}
		Assert.Equal(new[] { "monkeyNormal", "monkeyWorried", "bsodTexture", "none" }, seen);
	}

	[Fact]
	public void Tutorial_stage_one_waits_for_its_messages_and_enough_strafes()
	{
		// 300 idle frames after 3-frame strafes bring stage 1, and 100 more must not pass it. One
		// more short left-right strafe must reach stage 2 and lock thrust.
		Play.Run("scene tutorial", "frames 10", "axis Strafe -1", "frames 3", "axis Strafe 1", "frames 3", "axis Strafe 0", "frames 300");
		Assert.Equal(1, Play.Get<int>("Player", "TutorialManager.nextStage"));
		Play.Run("frames 100");
		Assert.Equal(1, Play.Get<int>("Player", "TutorialManager.nextStage"));
		Play.Run("axis Strafe -1", "frames 1", "axis Strafe 1", "frames 1", "axis Strafe 0", "frames 1");
		Assert.Equal(2, Play.Get<int>("Player", "TutorialManager.nextStage"));
		Assert.True(Play.Get<bool>("Player", "Move_Ship_Hover_Component.lockedThrust"));
	}

	[Fact]
	public void Menu_joystick_wraps_around_and_moves_once_a_push()
	{
		// Holding down for 5 frames must land on index 4, and one frame up must come back to 0.
		Play.Run("scene menu", "axis Vertical -1", "frames 5", "axis Vertical 0", "frames 1");
		Assert.Equal(4, Play.Get<int>("START", "MainMenu.buttonOn"));
		Play.Run("axis Vertical 1", "frames 1", "axis Vertical 0", "frames 1");
		Assert.Equal(0, Play.Get<int>("START", "MainMenu.buttonOn"));
	}

	[Fact]
	public void Touch_prompts_move_on_only_at_their_checkpoint_counts()
	{
		Play.Run("scene tutorial");
		TutorialManager tut = GameObject.Find("Player").GetComponent<TutorialManager>();
		// Once the state is forced to NEW_GAME, a count of 23 shows the welcome box. Then 24 and
		// four 23s must end at COMPLETE with no box drawn.
		tut.CurrentState = TutorialManager.TutState.NEW_GAME;
		Assert.Contains("box \"Welcome to The Final Lap!!!\"", Play.Run("send Player stateMachine 23", "frames 1", "show"));
		int[] counts = { 24, 23, 23, 23, 23 };
		foreach (int c in counts) Play.Run("send Player stateMachine " + c);
		Assert.Equal(TutorialManager.TutState.COMPLETE, tut.CurrentState);
		Assert.DoesNotContain("box", Play.Run("frames 1", "show"));
	}
}
