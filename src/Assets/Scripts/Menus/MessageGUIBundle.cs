/*
 * Holds one message's text, two timing values, a style and a screen rectangle, which Unity can
 * serialize.
 */
using UnityEngine;

[System.Serializable]
public class MessageGUIBundle{
	
	public string message = "";
	public float displayTime = 5;
	public float messageLength = 5;
	public GUIStyle messageStyle;
	public Rect displayRect;
	public MessageGUIBundle(string amessage,float adisplayTime,float amessageLength,GUIStyle amessageStyle,Rect adisplayRect){
		
		message = amessage;
		displayTime = adisplayTime;
		messageLength = amessageLength;
		// Copies the style, so later edits to the caller's GUIStyle leave this message unchanged.
		messageStyle = new GUIStyle(amessageStyle);
		displayRect = adisplayRect;
		
	}
}
