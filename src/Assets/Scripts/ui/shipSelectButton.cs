/*
 * Each instance is one button in a selection grid whose cursor, selected, is static and shared,
 * and it wraps within a static bounds. Each frame, the button whose position matched the cursor on
 * the previous frame rises and brightens toward white. That button also records its racer or stage
 * in the static selections and reads the joystick to move the cursor, while the other buttons sink
 * back. Buttons flicker their scale at random, more often when active.
 */
using UnityEngine;

[System.Serializable]
public class ShipSelectButton : MonoBehaviour {
	// select values
	public static Vector2 selected = new Vector2(0,0);
	/// <summary>
	/// Holds this button's copy of the cursor from its previous LateUpdate; comparing against it
	/// means a button the cursor has just moved to does not also act on input in the same frame.
	/// </summary>
	private Vector2 selectedMemory = new Vector2(0,0);
	private static Vector2 bounds = new Vector2(2,2);
	public static RacerCategory shipSelected;
	public static StageCategory stageSelected;
	public Vector2 setBounds = new Vector2(0,0);
	private float offset;
	
	// set values
	public Vector2 position;
	public RacerCategory character;
	public StageCategory stage;
	public float maxOffset = 0.8f;
	public float offsetRate = 1.3f;
	public float activeFlickerChance = 0.3f;
	public float passiveFlickerChance = 0.1f;
	private Vector3 startPosition;
	private Vector3 startScale;
	private Vector3 startColor;
	public bool available = true;
	
	
	// joystick values
	public float joyThreshold = 0.3f;
	/// <summary>
	/// Shared last axis values, so the cursor moves only when an axis first passes joyThreshold,
	/// not on every frame the axis is held.
	/// </summary>
	private static float lastV;
	private static float lastH;
	
	// holo flicker values
	public float holoFlickerLength = 0.12f;
	public float holoFlickerIntensity = 0.5f;
	public int holoFlickerSpeed = 25;
	private float holoFlickerTimer;
	private float holoFlickerSkew;
	
	public void Start () {
		startPosition = new Vector3(
			transform.position.x,
			transform.position.y,
			transform.position.z);
		
		startScale = new Vector3(
			transform.localScale.x,
			1,
			transform.localScale.z);
		
		startColor = new Vector3(
			renderer.material.color.r,
			renderer.material.color.g,
			renderer.material.color.b);
		
		// Only an available button with a non-zero setBounds replaces the shared grid size; Start
		// also resets the cursor and the axis memory.
		if (available && setBounds != Vector2.zero) { bounds = setBounds; }
		lastH = 0;
		lastV = 0; 
		
		selected = Vector2.zero;
	}
	
	public void LateUpdate () {
		if(holoFlickerTimer > 0) {
			// The skew is re-rolled whenever the countdown crosses a 1/holoFlickerSpeed boundary,
			// which is about 25 times a second by default.
			int frameOld = (int)(holoFlickerTimer*holoFlickerSpeed);
			holoFlickerTimer -= Time.deltaTime;
			if(frameOld != (int)(holoFlickerTimer*holoFlickerSpeed)) {
				holoFlickerSkew = Random.value*2*holoFlickerIntensity-holoFlickerIntensity;
			}
			if(holoFlickerTimer < 0) { holoFlickerTimer = 0; }
		}
		// Blends from the start colour at offset 0 to white at maxOffset: an offset of 0.4 with a
		// maxOffset of 0.8 gives multi 0.5, so r = 0.5*r0 + 0.5.
		float multi = (maxOffset-offset)/maxOffset;
		Color color = renderer.material.color;
		color.r = multi*startColor.x+(1-multi);
		renderer.material.color = color;
		color = renderer.material.color;
		color.g = multi*startColor.y+(1-multi);
		renderer.material.color = color;
		color = renderer.material.color;
		color.b = multi*startColor.z+(1-multi);
		renderer.material.color = color;
		float flickChance;
		
		
		if(selectedMemory == position && available) {
			flickChance = activeFlickerChance;
			offset += Time.deltaTime*offsetRate;
			if(offset > maxOffset) { offset = maxOffset; }
			
			// set stuff
			if(stage != StageCategory.NONE) {
				stageSelected = stage;
			} else {
				shipSelected = character;
			}
			
			// cancel out of selection
			if(Input.GetKey(KeyCode.JoystickButton1)) { Application.LoadLevel("menu"); }
			
			// checking joystick input
			if(!(Input.GetAxis("Horizontal") <= joyThreshold) && !(lastH > joyThreshold))
				selected.x = (selected.x+1)%bounds.x;
			if(!(Input.GetAxis("Horizontal") >= -joyThreshold) && !(lastH < -joyThreshold))
				selected.x = (selected.x+bounds.x-1)%bounds.x;
			if(!(Input.GetAxis("Vertical") <= joyThreshold) && !(lastV > joyThreshold))
				selected.y = (selected.y+bounds.y-1)%bounds.y;
			if(!(Input.GetAxis("Vertical") >= -joyThreshold) && !(lastV < -joyThreshold))
				selected.y = (selected.y+1)%bounds.y;
			lastH = Input.GetAxis("Horizontal");
			lastV = Input.GetAxis("Vertical");
		} else {
			flickChance = passiveFlickerChance;
			offset -= Time.deltaTime*offsetRate;
			if(offset < 0) { offset = 0; }
		}
		// Flicker chances are per second, so 0.3 at a deltaTime of 0.016 gives about 0.005 per
		// frame.
		if(holoFlickerTimer == 0 && Random.value <= flickChance*Time.deltaTime) {
			holoFlickerTimer = holoFlickerLength;
			holoFlickerSkew = Random.value*2*holoFlickerIntensity-holoFlickerIntensity;
		}
		selectedMemory = new Vector2(selected.x, selected.y);
		float x = startScale.x;
		float z = startScale.z;
		if(holoFlickerTimer != 0) {
			// The skew stretches x and squashes z by the same fraction, while y stays at 1.
			x *= 1+holoFlickerSkew;
			z *= 1-holoFlickerSkew;
		}
		
		transform.position = startPosition + transform.up*offset;
		transform.localScale = new Vector3(x, 1, z);
	}
	
	public void OnMouseEnter() {
		if(available) {
			selected.x = position.x;
			selected.y = position.y;
		}
	}
	
	public void setAvailable(bool av) {
		if (av && !available && setBounds != Vector2.zero) { bounds = setBounds; }
		available = av;
	}
}
