/*
 * Toggles a pause on each fresh press of JoystickButton7 by setting Time.timeScale to zero and
 * back, showing one instantiated prefab's MainMenu components while paused; finish swaps them for
 * a second prefab's components and stops the toggling.
 */
using UnityEngine;

[System.Serializable]
public class PauseMenu : MonoBehaviour {
	public GameObject pmmPrefab;
	public GameObject fmmPrefab;
	
	private float savedTime;
	private Component[] buttons;	
	private Component[] doneButtons;
	
	private bool done;
	private bool pressed;
	
	public void Start() {
		buttons = ((GameObject)Instantiate(pmmPrefab, new Vector3(0,0,0), new Quaternion(0,0,0,1))).GetComponents(typeof(MainMenu));
		doneButtons = ((GameObject)Instantiate(fmmPrefab, new Vector3(0,0,0), new Quaternion(0,0,0,1))).GetComponents(typeof(MainMenu));
		setVisible(false, buttons);
		setVisible(false, doneButtons);
		done = false;
	}
	
	private void setVisible(bool visible, Component[] b) {
		foreach(Component a in b) { (a as MainMenu).setVisible(visible); }
	}
	
	public void finish() {
		setVisible(false, buttons);
		setVisible(true, doneButtons);
		done = true;
	}
	
	public void Update () {
		if(!done && Input.GetKey(KeyCode.JoystickButton7) && !pressed) {
			// A savedTime of zero marks the unpaused state; otherwise it holds the time scale to
			// restore.
			if(savedTime == 0) {
				savedTime = Time.timeScale;
				Time.timeScale = 0;
				setVisible(true, buttons);
			} else {
				Time.timeScale = savedTime;
				savedTime = 0;
				setVisible(false, buttons);
			}
			// pressed stays set until the button is released, so holding the button toggles only
			// once.
			pressed = true;
		}
		if(!Input.GetKey(KeyCode.JoystickButton7)) { pressed = false; }
	}
	
	public void OnDestroy() {
		// Restores the saved time scale if the object is destroyed while paused, so the game does
		// not stay frozen.
		if(savedTime != 0) { Time.timeScale = savedTime; }
	}
}
