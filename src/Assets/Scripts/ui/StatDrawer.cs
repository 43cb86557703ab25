/*
 * Nothing is shown until activate stores the score, the lap times and one line per achievement.
 * From then on, each OnGUI draws three labels below an anchor given as a fraction of the screen.
 */
using UnityEngine;
using UnityScript.Lang;

// draws the final score, lap times and achievements once the race is done
[System.Serializable]
public class StatDrawer : MonoBehaviour {
	public GUIStyle statStyle;
	public Vector2 position = new Vector2(0.3f, 0.2f);

	private bool active = false;
	private string score, laptimes, achievements;

	public virtual void activate(string score, string laptimes, Array achievements) {
		this.score = score;
		this.laptimes = laptimes;
		this.achievements = string.Empty;
		foreach (achievementData a in achievements) {
			// An achievement named Lap with times 3 and poop true adds the line "Lap x3 (poop)".
			this.achievements += string.Format("{0} x{1}{2}\n", a.name, a.times, a.poop ? " (poop)" : "");
		}
		active = true;
	}

	void OnGUI() {
		if (!active) return;
		float x = position.x * Screen.width, y = position.y * Screen.height;
		GUI.Label(new Rect(x, y, Screen.width / 2, 30), "Final score: " + score, statStyle);
		GUI.Label(new Rect(x, y + 40, Screen.width / 2, 100), laptimes, statStyle);
		GUI.Label(new Rect(x, y + 150, Screen.width / 2, 100), achievements, statStyle);
	}
}
