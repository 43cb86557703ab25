/*
 * Times a racing ship's laps and ends the race on the same GameObject. StartLap stamps the
 * real-time clock, and EndLap records the elapsed time as a Lap, triggers per-lap scoring and
 * shows that lap's time. When usesLapPair is set, laps can also close through two gates:
 * doLapPair_A then doLapPair_B raise lapPairCounter to 2, and the next FixedUpdate ends one lap
 * and starts the next. Each FixedUpdate first checks whether the recorded laps have reached
 * targetNumLaps; if so it locks controls, shooting and HUD messages on this object and shows the
 * final stats. Until then it refreshes the on-screen lap counter and running lap time.
 */
using UnityEngine;
using UnityScript.Lang;

public class LapManager : MonoBehaviour {

	public int targetNumLaps = 3;
	/// <summary>
	/// Completed Lap objects in the order EndLap added them, so length is the count of finished
	/// laps.
	/// </summary>
	public Array laps = new Array();
	/// <summary>
	/// Time.realtimeSinceStartup at the last StartLap, which ignores Time.timeScale.
	/// </summary>
	private float timestamp;

	/// <summary>
	/// Sum of all lap times, rebuilt only in PrintLap_Lapend and read by PrintLaps_TrackEnd.
	/// </summary>
	private float totalTrackTime;

	private bool startedRace = false;
	public bool finishedRace = false;

	public bool didLapPair_A = false;
	public bool didLapPair_B = false;
	public bool usesLapPair = false;
	/// <summary>
	/// Goes 0 to 1 when gate A is hit first, then to 2 when B follows, and checkLapPair resets it
	/// at 2.
	/// </summary>
	public int lapPairCounter = 0;
	public bool doPrintLapEnd = true;

	void Start () {
		laps = new Array ();
		}

	void FixedUpdate () {
		// This runs before checkLapPair, so a lap closed in this step is counted toward the finish
		// on the next step.
		CheckFinishedTrackLaps ();

		if (usesLapPair)
		{
			checkLapPair();
		}
		if (!finishedRace)
		{
			DisplayCurrentLap ();
			DisplayCurrentLapTime ();
		}
	}

	public bool didStartRace()
	{
		return startedRace;
	}

	public bool didFinishRace()
	{
		return finishedRace;
	}

	public void CheckFinishedTrackLaps()
	{
		// With targetNumLaps 3, this fires on the first FixedUpdate after the third EndLap;
		// setting finishedRace keeps the block from running again.
		if (!finishedRace && laps.length >= targetNumLaps)
		{

		finishedRace = true;
		doPrintLapEnd = false;

		//kill controls and UI upon game over
		((ShipControls) GetComponent(typeof(ShipControls))).kill_gui_bg();
		((Move_Ship_Hover_Component) GetComponent(typeof(Move_Ship_Hover_Component))).lockControls = true;
		((Move_Ship_Hover_Component) GetComponent(typeof(Move_Ship_Hover_Component))).lockedTurn = true;
		((Move_Ship_Hover_Component) GetComponent(typeof(Move_Ship_Hover_Component))).lockedThrust = true;
		((Move_Ship_Hover_Component) GetComponent(typeof(Move_Ship_Hover_Component))).killVelocity = true;
		((Move_Ship_Hover_Component) GetComponent(typeof(Move_Ship_Hover_Component))).zero_out_uivel = true;
			
		((ShootingManager) GetComponent(typeof(ShootingManager))).lockShooting = true;
		((UIBars) GetComponent(typeof(UIBars))).killAll();

		((MessagePlayer) GetComponent(typeof(MessagePlayer))).killMessage_lap();
		((MessagePlayer) GetComponent(typeof(MessagePlayer))).killMessage_laptime();
		((MessagePlayer) GetComponent(typeof(MessagePlayer))).killMessage_score();
		((MessagePlayer) GetComponent(typeof(MessagePlayer))).killMessage_laptime_lapend();
		((MessagePlayer) GetComponent(typeof(MessagePlayer))).killMessage_lapscore();
		((MessagePlayer) GetComponent(typeof(MessagePlayer))).killMessage_speed();
		((MessagePlayer) GetComponent(typeof(MessagePlayer))).killMessage_speed_title();
		((MessagePlayer) GetComponent(typeof(MessagePlayer))).killMessage_lap_position();

		// Builds the per-lap list for StatDrawer, one line per lap such as "Lap: 1  time: 42.137".
		string laptimes = string.Empty;
		int index = 0;
		foreach (Lap theLap in laps) {
			laptimes += string.Format ("Lap: {0}  time: {1:F3}\n", index + 1, theLap.laptime);
			index ++;
			}
		
			Debug.Log("blah blah monkey blah blah");
			((PortraitDrawer) gameObject.GetComponent(typeof(PortraitDrawer))).startPortrait(PortraitCategory.FINALHAPPY, RacerCategory.PLAYER, false);
			
			((StatDrawer) GetComponent(typeof(StatDrawer))).activate(string.Empty + ((ScoreManager) GetComponent(typeof(ScoreManager))).get_score_track(), laptimes, ((ScoreManager) GetComponent(typeof(ScoreManager))).getAchievements());
			((PauseMenu) GetComponent(typeof(PauseMenu))).finish();
		}
	}

	public void StartLap()
	{
		startedRace = true;
		if (!finishedRace)
		{
			// After the finish, timestamp stays frozen.
			timestamp = Time.realtimeSinceStartup;
		}
	}

	public void EndLap()
	{
		Debug.Log ("finishedRace: " + finishedRace);
		if (!finishedRace)
		{
			// Elapsed real seconds since the last StartLap; without a prior StartLap, timestamp is
			// 0 and the time counts from app start.
			AddLap (Time.realtimeSinceStartup - timestamp);
			((ScoreManager) GetComponent(typeof(ScoreManager))).store_score_for_lap();
			((ScoreManager) GetComponent(typeof(ScoreManager))).compile_lap_score();
			// Must follow AddLap because it reads the last element of laps.
			PrintLap_Lapend();
		}
	}

	public void checkLapPair()
	{
		if (lapPairCounter == 2)
		{
			didLapPair_A = false;
			didLapPair_B = false;
			lapPairCounter = 0;

			// EndLap comes first so the closed lap is measured against the old timestamp before
			// StartLap replaces it.
			EndLap();
			StartLap();
		}
	}

	public void doLapPair_A()
	{
		Debug.Log ("doLapPair_A");
		didLapPair_A = true;
		// A counts only while B is unset and nothing is counted yet, so if B was hit first, A adds
		// nothing.
		if (!didLapPair_B && lapPairCounter == 0)
		{
			lapPairCounter ++;
		}
	}

	public void doLapPair_B()
	{
		Debug.Log ("doLapPair_B");
		didLapPair_B = true;
		// Each B hit after A adds one, so repeated B hits can also bring the counter to 2.
		if (didLapPair_A)
		{
			lapPairCounter ++;
		}
	}

	public void AddLap(float time)
	{
		laps.Push (new Lap(time));
	}

	public void DisplayCurrentLap()
	{
		if (startedRace && !finishedRace)
		{
		// laps.length + 1 is the lap in progress: with 1 lap done of 3, this shows "Lap: 2 / 3".
		string message = string.Format ("Lap: {0} / {1}", laps.length + 1, targetNumLaps);
		((MessagePlayer) gameObject.GetComponent(typeof(MessagePlayer))).playMessage_lap(message, 0, Screen.width / 2 + 80, Screen.height / 25, Screen.width / 2, Screen.height / 10);
		}
	}

	public void DisplayCurrentLapTime()
	{
		if (startedRace && !finishedRace)
		{
		string message = string.Format ("Lap time: {0:F3}", Time.realtimeSinceStartup - timestamp);
		((MessagePlayer) gameObject.GetComponent(typeof(MessagePlayer))).playMessage_laptime(message, 0, Screen.width / 2 + 80, Screen.height / 12, Screen.width / 2, Screen.height / 10);
		}
	}

	public void PrintLap_Lapend() 
	{
		string message = null;
		totalTrackTime = 0;
		foreach (Lap eachLap in laps) totalTrackTime += eachLap.laptime;

		int length = laps.length;
		// Needs at least one recorded lap, which EndLap guarantees by calling AddLap first.
		var lap = laps[length - 1] as Lap;
		
		message = string.Format ("Lap Time: {0:F3}", lap.laptime);
		((MessagePlayer) gameObject.GetComponent(typeof(MessagePlayer))).playMessage_laptime_lapend(message, 2, Screen.width / 2 - 100, Screen.height / 2 - 80, Screen.width / 2, Screen.height / 10);

		((ScoreManager) GetComponent(typeof(ScoreManager))).display_LapScore();

	}

	public void PrintLaps_TrackEnd()
	{
		((ScoreManager) GetComponent(typeof(ScoreManager))).display_TrackScore_TrackEnd(true);

		string message = string.Empty;

		// Shows the total as of the last PrintLap_Lapend call.
		message = string.Format ("Track Time: {0:F3}", totalTrackTime);
		((MessagePlayer) gameObject.GetComponent(typeof(MessagePlayer))).playMessage_laptime_lapend(message, 0, Screen.width / 2 - 100, Screen.height / 2 - 100, Screen.width / 2, Screen.height / 10);

		int index = 0;
		message = string.Empty;

		// Lists the same per-lap lines that the finish stats screen receives.
		foreach (Lap lapTime in laps) {
			message += string.Format ("Lap: {0}  time: {1:F3}\n", index + 1, lapTime.laptime);
			index ++;
			}
		((MessagePlayer) gameObject.GetComponent(typeof(MessagePlayer))).playMessage_laptime_lapend(message, 0, Screen.width / 2 - 100, Screen.height / 2 - 70, Screen.width / 2, Screen.height);
	}

	// get the place
	public string get_ship_lap_place()
	{
		return "1st";
	}

}
