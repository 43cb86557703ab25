using UnityEngine;

// the HUD's bars, handed in by the scene
public class UIBars : MonoBehaviour {
	public AddBar[] bars;

	public virtual void killAll() {
		foreach (AddBar bar in bars) bar.kill();
	}
}
