using UnityEngine;

// draws a touch prompt: text in a GUI box at the given size
public static class TBoxCore {
	public static void tbox(string text, int size) {
		GUIStyle style = new GUIStyle();
		style.fontSize = size;
		GUI.Box(new Rect(Screen.width / 4, Screen.height - 100, Screen.width / 2, 60), text, style);
	}
}
