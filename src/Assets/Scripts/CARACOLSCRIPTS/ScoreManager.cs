/*
 * Keeps the score for the current lap and for the whole track, and turns per-lap driving stats
 * into bonus achievements. Other components report bumps, destroyed boxes and boost time as they
 * happen, and these counters only grow until the lap is closed. At lap end, compile_lap_score
 * checks the counters against thresholds, adds the bonuses, adds the lap to the track total,
 * appends it to lapScores, resets the lap state and shows the lap score. Update reads LapManager
 * and MessagePlayer from the same GameObject, so both must be attached.
 */
using UnityEngine;
using UnityScript.Lang;

public class ScoreManager : MonoBehaviour {

	private float track_score;
	private float lap_score;
	private float temp_lap_score;

	// extra score achievements
	private bool achievement_boostaholic = false;
	private bool achievement_majorlazer = false;
	private bool achievement_dontscratchthepaint = false;

	private int times_boostaholic = 0;
	private int times_majorlazer = 0;
	private int times_dontscratchthepaint = 0;

	private bool poop_boostaholic = false;
	private bool poop_majorlazer = false;
	private bool poop_dontscratchthepaint = false;

	// achievement details
	private int num_bumps_lap;
	private int num_bumps_total;

	private float time_boosted_lap;
	private float time_boosted_track;
	public float timeBoostToGetAchievement = 20f;

	private int numBoxesDestroyed_lap;
	private int numBoxesDestroyed_total;

	/// <summary>
	/// Gets one entry per compiled lap, in lap order; display_LapScore reads only the newest entry,
	/// so at least one lap must be stored before it runs.
	/// </summary>
	private Array lapScores = new Array();


	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The running track score is redrawn every frame, but only after LapManager reports the
		// race started and before it reports the race finished.
		if (((LapManager)GetComponent(typeof(LapManager))).didStartRace() && !((LapManager)GetComponent(typeof(LapManager))).didFinishRace())
		{
			display_TrackScore();
		}
	}

	public void display_TrackScore()
	{
		((MessagePlayer) gameObject.GetComponent(typeof(MessagePlayer))).playMessage_score("Score: " + track_score, 0, Screen.width / 2 + 80, Screen.height / 8, Screen.width / 2, Screen.height / 10);
	}
	

	public void display_LapScore()
	{
		((MessagePlayer) gameObject.GetComponent(typeof(MessagePlayer))).playMessage_lapscore("Lap score: " + lapScores[lapScores.length - 1], 2, Screen.width / 2 - 100, Screen.height / 2 - 100, Screen.width / 2, Screen.height / 10);
	}

	public void display_TrackScore_TrackEnd(bool trackEnd)
	{
		// The value passed to playMessage_lapscore is 0 at track end and 2 otherwise.
		float timer = 2f;
		if (trackEnd)
			{
			timer = 0;
			}
		((MessagePlayer) gameObject.GetComponent(typeof(MessagePlayer))).playMessage_lapscore("Score: " + track_score, timer, Screen.width / 2 - 100, Screen.height / 2 - 100, Screen.width / 2, Screen.height / 10);
	}

	////////////////////////////////////////////////
	//track score methods

	// add to the score
	public void add_score_lap(float val)
	{
		lap_score += val;
		Debug.Log ("Player Score: " + lap_score);
	}

	public void add_score_track(float val)
	{
		track_score += val;
	}

	public void store_score_for_lap()
	{
		lapScores.Push(lap_score);
	}

	public void add_playerBump()
	{
		num_bumps_lap ++;
		Debug.Log ("score: player bumped : " + num_bumps_lap);
	}

	public void add_playerPewPew()
	{
		numBoxesDestroyed_lap ++;
		Debug.Log ("score: player broke a box : " + numBoxesDestroyed_lap);
	}

	public void add_timeBoostLap(float time)
	{
		Debug.Log("adding boost time: " + time);
		time_boosted_lap += time;
	}

	public float get_score_lap()
	{
		return lap_score;
	}

	public float get_score_track()
	{
		return track_score;
	}

	public void incriment_num_boxesdestroyed()
	{
		numBoxesDestroyed_lap ++;
	}

	////////////////////////////////////////////////
	// achievements

	public void reset_achievement_details()
	{
		// Only the per-lap counters are cleared; the track totals they were added into are kept.
		num_bumps_lap = 0;
		numBoxesDestroyed_lap = 0;
		time_boosted_lap = 0;
	}


	public void yes_achievement_boostaholic()
	{
		achievement_boostaholic = true;
	}

	public void yes_achievement_majorlazer()
	{
		achievement_majorlazer = true;
	}

	public void yes_achievement_dontscratchthepaint()
	{
		achievement_dontscratchthepaint = true;
	}

	public void reset_lap_achievements()
	{
		achievement_boostaholic = false;
		achievement_majorlazer = false;
		achievement_dontscratchthepaint = false;
	}

	
	/// <summary>
	/// The track score, the track totals, the times counters and the poop flags are not reset here,
	/// so they carry over across laps.
	/// </summary>
	public void reset_lap()
	{
		lap_score = 0;
		reset_lap_achievements();
		reset_achievement_details();
	}


	public void compile_lap_achievements()
	{
		//first, get totals into track contaners
		num_bumps_total += num_bumps_lap;
		// A lap with 0 bumps earns the achievement, 5 or more sets a flag that nothing here clears
		// again, and 1 to 4 do neither.
		if (num_bumps_lap == 0)
		{
			achievement_dontscratchthepaint = true;
			times_dontscratchthepaint ++;
		}
		else if (num_bumps_lap >= 5)
		{
			poop_dontscratchthepaint = true;
		}
		
		numBoxesDestroyed_total += numBoxesDestroyed_lap;
		if (numBoxesDestroyed_lap >= 5)
		{
			achievement_majorlazer = true;
			times_majorlazer ++;
		}

		time_boosted_track += time_boosted_lap;
		// With the default threshold, 20 or more seconds of boost in one lap counts, so 19.9
		// seconds does not.
		if (time_boosted_lap >= timeBoostToGetAchievement)
		{
			achievement_boostaholic = true;
			times_boostaholic ++;
		}
	}

	public void compile_lap_score()
	{
		// handle achievements
		compile_lap_achievements();

		// Flags set earlier in the lap through the yes_ methods also pay out here. For example, a
		// 1200-point lap with 0 bumps, 6 boxes and 10 seconds of boost becomes 1200 + 1000 + 3000
		// = 5200.
		if (achievement_boostaholic)
		{
			lap_score += 2500;
			Debug.Log("got achievement: boostaholic ");
		}
		if (achievement_majorlazer)
		{
			lap_score += 1000;
			Debug.Log("got achievement: majorlazer ");
		}
		if (achievement_dontscratchthepaint)
		{
			lap_score += 3000;
			Debug.Log("got achievement: dontscratchthepaint ");
		}

		// do lap score stuff at the end
		
		temp_lap_score = lap_score;

		// The bonuses are added before the lap is added to the track and stored, and reset_lap
		// runs after the push, so the stored value includes them.
		track_score += lap_score;

		lapScores.push (lap_score);

		reset_lap();

		display_LapScore();
	}

	/// <summary>
	/// Returns three entries, one per achievement, each with how many laps earned it on this track
	/// and its poop flag.
	/// </summary>
	public Array getAchievements()
	{
		Array array = new Array();
		array.Add(new achievementData("Boostaholic", times_boostaholic, poop_boostaholic));
		array.Add(new achievementData("Major Lazer", times_majorlazer, poop_majorlazer));
		array.Add(new achievementData("Don't scratch the paint!", times_dontscratchthepaint, poop_dontscratchthepaint));
		return array;
	}

}
