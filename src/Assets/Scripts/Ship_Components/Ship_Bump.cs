/*
 * Rocks the ship back and forth for a short time after a bump, around its forward axis for
 * side-to-side rocking or its right axis for front-to-back rocking. A start_rock_ method picks the
 * axis and starting phase and stamps the start time. Each frame, Update advances the phase g_m,
 * ends the rock after rockTime_total seconds of real time, and applies a small rotation
 * proportional to sin(g_m). setMode_Hover and setMode_Fly only choose which movement component's
 * transform is rotated.
 */
using UnityEngine;

[System.Serializable]
public class Ship_Bump : MonoBehaviour {

	

	public emove_mode ship_mode;

	float rockTime_current = 0f;
	public float rockTime_total = 1;
	public erocking rockState = erocking.NORMAL;
	/// <summary>
	/// Phase and its wrap point, roughly 2π; the phase returns to 0 once it reaches this point.
	/// </summary>
	float g_m = 0f, g_m_max=2*3.14f; 
	erock_axis g_rockaxis; 
	float rock_timestamp;
	
	public float rockAmplitude=5, g_m_rate=20;

	
	void Start () {
			}

	public virtual void setMode_Hover(){
		ship_mode=emove_mode.HOVER;
	}

	public virtual void setMode_Fly(){
		ship_mode=emove_mode.FLY;
	}

	// Update is called once per frame
	public virtual void Update () {
		update_m();
		update_rocktimer();
		update_rockship ();
	}

	public virtual void rock_ship (erock_axis axis, float m, float t, float c, float amp){
		Vector3 a1 = new Vector3();

		if (axis == erock_axis.FORWARD) a1 = transform.forward;
		else if (axis == erock_axis.RIGHT) a1 = transform.right;
		else if (axis == erock_axis.UP) a1 = transform.up;

		// Each frame adds an angle of sin(m)·amp·deltaTime, and these add up to a swing. For
		// example, amp 5, deltaTime 0.02 and sin(m) = 1 give 0.1 per frame, and the sign flips as
		// the phase passes the half-way point.
		float x = Mathf.Sin(m)*amp*t;

		if(ship_mode==emove_mode.HOVER)
						((Move_Ship_Hover_Component)this.GetComponent (typeof(Move_Ship_Hover_Component))).transform.RotateAround (a1, x);
				else
						((Move_Ship_Fly_Component)this.GetComponent (typeof(Move_Ship_Fly_Component))).transform.RotateAround (a1, x);
	}
	public virtual void update_rockship (){
		if (rockState != erocking.NORMAL)	
						rock_ship (g_rockaxis, g_m, Time.deltaTime, rockTime_current, rockAmplitude);
	}
	
	//-----------------State Assignment----------------//
	public virtual void start_rock_leftRight () {
		Debug.Log("Rocking the ship LEFTRIGHT"); rockState = erocking.LEFTRIGHT;
		// Starts at half a cycle (about 3.14), where sin is near zero and turning negative, so the
		// swing begins gently.
		g_m = g_m_max/2; start_rocktimer ();
		g_rockaxis = erock_axis.FORWARD;
	}
	
	public virtual void start_rock_rightLeft () {
		Debug.Log("Rocking the ship RIGHTLEFT"); rockState = erocking.RIGHTLEFT;
		g_m = (g_m_max/2)*3; start_rocktimer ();
		g_rockaxis = erock_axis.FORWARD;
	}
	public virtual void start_rock_frontBack () {
		Debug.Log("Rocking the ship FRONTBACK"); rockState = erocking.FRONTBACK;
		g_m = g_m_max/2; start_rocktimer ();
		g_rockaxis = erock_axis.RIGHT;
	}
	public virtual void start_rock_backFront () {
		Debug.Log("Rocking the ship BACKFRONT"); rockState = erocking.BACKFRONT;
		g_m = (g_m_max/2)*3; start_rocktimer ();
		g_rockaxis = erock_axis.RIGHT;
	}
	//-----------------Rock Timer---------------//
	public virtual void start_rocktimer(){
		// Uses real time, so a rock's length ignores Time.timeScale, though the rotation itself
		// still scales with deltaTime.
		rock_timestamp = Time.realtimeSinceStartup;
	}
	
	public virtual void update_rocktimer(){
	if (rockState != erocking.NORMAL) {
		rockTime_current = Time.realtimeSinceStartup - rock_timestamp;
		if (rockTime_current >= rockTime_total) rockState = erocking.NORMAL;
				}
	}

	public virtual void update_m(){
	if (rockState != erocking.NORMAL) {
		g_m += Time.deltaTime*g_m_rate;
		// At the default rate of 20, the phase wraps about every 0.31 s, giving roughly three
		// swings in a one-second rock.
		if(g_m >= g_m_max) g_m=0;
				}
	}
}
