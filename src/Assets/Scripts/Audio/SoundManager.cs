/*
 * Plays the ship's audio: a looping engine source whose pitch follows the ship's speed each frame,
 * and one-shot clips for boosts, explosions, shots, pickups and start cues, each on its own
 * AudioSource. The speed comes from a ShipControls component on the same GameObject. The engine
 * update and every play_ method check muteAll first. lockstop_ship_sounds stops the engine and
 * sets muteAll, and nothing in this class clears that flag, so from then on none of them play
 * anything.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	public AudioSource source_engine,source_boostStart,source_boostEnd,source_boosting,source_booming;
	public AudioSource source_gunLeft, source_gunRight;
	public AudioSource source_pickup;
	public AudioSource source_startlow,source_starthigh;
	
	public AudioClip clip_boostStart, clip_boostEnd,clip_boosting,clip_boom;
	public AudioClip clip_gunLeft_laser, clip_gunLeft_blast, clip_gunRight_laser,clip_gunRight_blast;
	public AudioClip clip_pickup;
	public AudioClip clip_startlow,clip_starthigh;

	/// <summary>
	/// Divisor that turns ship speed into engine pitch; at the default 1.5, a speed of 3 gives
	/// pitch 2.
	/// </summary>
	public float sound_engine_ClipSpeed=1.5f;

	public bool muteAll=false;

	void Start () {
		source_engine.loop=true;
		source_engine.playOnAwake=true;
		source_engine.volume=0.9f;
	}
	
	public virtual void Update () {
		update_engine();
	}
	
	public virtual void update_engine(){
		// Skipped once the engine has stopped or sounds are muted, so the pitch is left as it was.
		if (!source_engine.isPlaying || muteAll==true) return;
		float r1 = ((ShipControls)this.GetComponent (typeof(ShipControls))).get_Velocity();

			float cal = (r1/sound_engine_ClipSpeed);
			// Pitch is held between 0.1 and 4: speed 0 gives 0.1 rather than silence, and speed 9
			// (9 / 1.5 = 6) is capped at 4.
			source_engine.pitch = Mathf.Clamp (cal, 0.1f, 4);
	}

	public virtual void lockstop_ship_sounds(){
		source_engine.Stop ();
		muteAll = true;
	}


	//BoostStart
	public virtual void play_boostStart()
	{if(muteAll==true) return;
		source_boostStart.Stop ();
			source_boostStart.PlayOneShot (clip_boostStart);
	}
	//BoostEnd
	public virtual void play_boostEnd()
	{if(muteAll==true) return;
		source_boostEnd.Stop ();
			source_boostEnd.PlayOneShot (clip_boostEnd);
	}
	//Boosting
	public virtual void play_boosting()
	{if(muteAll==true) return;
		source_boosting.Stop ();
		source_boosting.PlayOneShot (clip_boosting);
	}
	//Booming
	public virtual void play_booming()
	{if(muteAll==true) return;
		source_booming.PlayOneShot (clip_boom);
	}
	//Shot_Left
	public virtual void play_shotLeft()
	{if(muteAll==true) return;
		source_gunLeft.Stop ();
		source_gunLeft.PlayOneShot (clip_gunLeft_laser);
	}
	//Shot_Right
	public virtual void play_shotRight()
	{if(muteAll==true) return;
		source_gunRight.Stop ();
		source_gunRight.PlayOneShot (clip_gunRight_laser);
	}
	//Pickup
	public virtual void play_pickUp()
	{if(muteAll==true) return;
		source_pickup.Stop ();
		source_pickup.PlayOneShot (clip_pickup);
	}
	#region Start
	public virtual void play_startLow()
	{if(muteAll==true) return;
		source_startlow.Stop ();
		source_startlow.PlayOneShot (clip_startlow);
	}
	public virtual void play_startHigh()
	{if(muteAll==true) return;
		source_starthigh.Stop ();
		source_starthigh.PlayOneShot (clip_starthigh);
	}
	#endregion

	/// <summary>
	/// Stops the engine without setting muteAll, so the play_ methods still sound afterwards.
	/// </summary>
	public virtual void stop_engine(){ source_engine.Stop();}
}
