/*
 * Shows up to eight timed on-screen text messages for a race HUD, each kept in its own
 * MessageGUIBundle slot that Awake builds once. A playMessage_* call gives a slot its text, a
 * screen rectangle derived from that slot's fractional position, and a duration, and it restarts
 * the slot's timer. LateUpdate then advances every slot's timer, and OnGUI draws each slot whose
 * time has not run out. Clearing a slot empties its text, and turning isOn off clears every slot
 * each frame. Because Awake creates the slots, callers must not play or restyle messages before
 * this component has awoken.
 */
using UnityEngine;

[System.Serializable]
public class MessagePlayer : MonoBehaviour {
	
	
	private MessageGUIBundle bundle_laptime;
	private MessageGUIBundle bundle_lap;
	private MessageGUIBundle bundle_laptime_lapend;
	private MessageGUIBundle bundle_lapscore;
	private MessageGUIBundle bundle_score;
	private MessageGUIBundle bundle_speed;
	private MessageGUIBundle bundle_speed_title;
	private MessageGUIBundle bundle_lap_place;
	
	public GUIStyle messageStyle;
	public Font messageFont;
	public bool doUpdateFont; //fandangled way to update the fonts if we somehow decide to have a clumsy cutscene later on.
		
	/// <summary>
	/// Positions are fractions of the screen size, not pixels: (0.5, 0.1) on a 1920x1080 screen
	/// puts the label's top-left corner at (960, 108).
	/// </summary>
	public Vector2 position_score;
	public Vector2 position_laptime;
	public Vector2 position_lap;
	public Vector2 position_laptime_lapend;
	public Vector2 position_lapscore;
	public Vector2 position_speed;
	public Vector2 position_speed_title;
	public Vector2 position_lap_place;
	
	/// <summary>
	/// Width and height in pixels, shared by every message rectangle and not scaled with the screen
	/// size.
	/// </summary>
	public Vector2 message_width_height;
	
	public void Awake()
	{
		startBundles();
	}
	
	/// <summary>
	/// Applied to the speed slot's style each time a speed message plays; it is truncated to an
	/// int, so 12.9 becomes 12.
	/// </summary>
	public float size_speed = 12.0f;
	
	public void Update(){
		// The flag is cleared before assign_font runs, so fonts are reassigned once each time the
		// flag is set.
		if(doUpdateFont){
			doUpdateFont = false;
			assign_font();
		}
	}
	
	/// <summary>
	/// Writes into each slot's style, so startBundles must already have run.
	/// </summary>
	public void assign_font(){
		bundle_laptime.messageStyle.font = messageFont;
		bundle_laptime_lapend.messageStyle.font = messageFont;
		bundle_lap.messageStyle.font = messageFont;
		bundle_score.messageStyle.font = messageFont;
		bundle_lapscore.messageStyle.font = messageFont;
		bundle_speed.messageStyle.font = messageFont;
		bundle_speed_title.messageStyle.font = messageFont;
		bundle_lap_place.messageStyle.font = messageFont;
	}
	
	/// <summary>
	/// Builds every slot with empty text, zero for both numeric arguments and a rectangle centred
	/// horizontally at the top of the screen, using the screen width at call time; the
	/// playMessage_* methods later supply the real rectangles.
	/// </summary>
	public void startBundles(){
		string me = "";
		float meNum = 0;
	
		Rect meRect = new Rect();
		meRect.x = 0.5f * Screen.width;
		meRect.y = 0;
		meRect.width = message_width_height.x;
		meRect.height = message_width_height.y;
		
		
		// generated the bundles

		bundle_laptime = new MessageGUIBundle( me,
										 meNum,
										 meNum,
										 messageStyle,
										 meRect );
		
		bundle_laptime =
				new MessageGUIBundle( me,
								 meNum,
								 meNum,
								 messageStyle,
								 meRect );
		
		bundle_laptime_lapend =
				new MessageGUIBundle( me,
								 meNum,
								 meNum,
								 messageStyle,
								 meRect );
		
		bundle_lap =
			new MessageGUIBundle( me,
							 meNum,
							 meNum,
							 messageStyle,
							 meRect );
		
		bundle_score =
			new MessageGUIBundle( me,
							 meNum,
							 meNum,
							 messageStyle,
							 meRect );
		
		bundle_lapscore =
			new MessageGUIBundle( me,
							 meNum,
							 meNum,
							 messageStyle,
							 meRect );
		
		bundle_speed =
			new MessageGUIBundle( me,
							 meNum,
							 meNum,
							 messageStyle,
							 meRect );
		
		bundle_speed_title =
			new MessageGUIBundle( me,
							 meNum,
							 meNum,
							 messageStyle,
							 meRect );
		
		bundle_lap_place =
			new MessageGUIBundle( me,
							 meNum,
							 meNum,
							 messageStyle,
							 meRect );
	
	}
	
	
	/// <summary>
	/// Resetting displayTime to zero restarts the countdown, so replaying a slot mid-display shows
	/// the new text for the whole new duration.
	/// </summary>
	public void playMessage(MessageGUIBundle bun, string mes, Rect trect, float playLen){
		
		bun.message = mes;
		bun.displayRect = trect;
		bun.messageLength = playLen;
		
		bun.displayTime = 0;
		
	}
	
	
	public void playMessage_laptime(string mes, float duration, float x, float y, float w, float h){
		Rect temp_rect = new Rect();
	
		// Each playMessage_* method follows this pattern: it scales the slot's position by the
		// current screen size, takes the shared pixel size and then hands off to playMessage.
		temp_rect.x = position_laptime.x * Screen.width;
		temp_rect.y = position_laptime.y * Screen.height;
		temp_rect.width = message_width_height.x;
		temp_rect.height = message_width_height.y;
		
		playMessage(bundle_laptime, mes, temp_rect, duration);
	}
	
	
	public void playMessage_laptime_lapend(string mes, float duration, float x, float y, float w, float h){
		Rect temp_rect = new Rect();
	
		temp_rect.x = position_laptime_lapend.x * Screen.width;
		temp_rect.y = position_laptime_lapend.y * Screen.height;
		temp_rect.width = message_width_height.x;
		temp_rect.height = message_width_height.y;
		
		playMessage(bundle_laptime_lapend, mes, temp_rect, duration);
	}
	
	public void playMessage_lap(string mes, float duration, float x, float y, float w, float h){
		Rect temp_rect = new Rect();
	
		temp_rect.x = position_lap.x * Screen.width;
		temp_rect.y = position_lap.y * Screen.height;
		temp_rect.width = message_width_height.x;
		temp_rect.height = message_width_height.y;
		
		playMessage(bundle_lap, mes, temp_rect, duration);
	}
	
	public void playMessage_score(string mes, float duration, float x, float y, float w, float h){
		Rect temp_rect = new Rect();
	
		temp_rect.x = position_score.x * Screen.width;
		temp_rect.y = position_score.y * Screen.height;
		temp_rect.width = message_width_height.x;
		temp_rect.height = message_width_height.y;
		
		playMessage(bundle_score, mes, temp_rect, duration);
	}
	
	
	public void playMessage_lapscore(string mes, float duration, float x, float y, float w, float h){
		Rect temp_rect = new Rect();
	
		temp_rect.x = position_lapscore.x * Screen.width;
		temp_rect.y = position_lapscore.y * Screen.height;
		temp_rect.width = message_width_height.x;
		temp_rect.height = message_width_height.y;
		
		playMessage(bundle_lapscore, mes, temp_rect, duration);
	}
	
	public void playMessage_speed(string mes, float duration, float x, float y, float w, float h){
		Rect temp_rect = new Rect();
		
		temp_rect.x = position_speed.x * Screen.width;
		temp_rect.y = position_speed.y * Screen.height;
		temp_rect.width = message_width_height.x;
		temp_rect.height = message_width_height.y;
		
		// Set on the speed slot's style before playing, so a changed size_speed takes effect with
		// the next speed message.
		bundle_speed.messageStyle.fontSize = (int)size_speed;
		
		playMessage(bundle_speed, mes, temp_rect, duration);
	}
	
	public void playMessage_speed_title(string mes, float duration, float x, float y, float w, float h){
		Rect temp_rect = new Rect();
		
		temp_rect.x = position_speed_title.x * Screen.width;
		temp_rect.y = position_speed_title.y * Screen.height;
		temp_rect.width = message_width_height.x;
		temp_rect.height = message_width_height.y;
		
		playMessage(bundle_speed_title, mes, temp_rect, duration);
	}
	
	public void playMessage_lap_place(string mes, float duration, float x, float y, float w, float h){
		Rect temp_rect = new Rect();
		
		temp_rect.x = position_lap_place.x * Screen.width;
		temp_rect.y = position_lap_place.y * Screen.height;
		temp_rect.width = message_width_height.x;
		temp_rect.height = message_width_height.y;
		
		playMessage(bundle_lap_place, mes, temp_rect, duration);
	}
	
	/// <summary>
	/// Only the text is emptied and the timer is left alone, so the slot still draws an empty label
	/// while its time remains or while its length is zero.
	/// </summary>
	public void killMessage(MessageGUIBundle bun){
		bun.message = "";
	}
	
	public void killAllMessages(){
		killMessage(bundle_laptime);
		killMessage(bundle_laptime_lapend);
		killMessage(bundle_lap);
		killMessage(bundle_score);
		killMessage(bundle_lapscore);
		killMessage(bundle_speed);
		killMessage(bundle_speed_title);
		killMessage(bundle_lap_place);
	}
	
	public void killMessage_laptime(){
		bundle_laptime.message = "";
	}
	
	
	
	public void killMessage_laptime_lapend(){
		bundle_laptime_lapend.message = "";
	}
	
	public void killMessage_lap(){
		bundle_lap.message = "";
	}
	
	public void killMessage_score(){
		bundle_score.message = "";
	}
	
	
	public void killMessage_lapscore(){
		bundle_lapscore.message = "";
	}
	
	public void killMessage_speed(){
		bundle_speed.message = "";
	}
	
	public void killMessage_speed_title(){
		bundle_speed_title.message = "";
	}
	public void killMessage_lap_position(){
		bundle_lap_place.message = "";
	}
	
	
	//bundle processing (also I don't like subfunctions)
	
	public bool isOn = true;
	
	public void LateUpdate(){
		
		// When isOn is false, every slot's text is emptied each frame, so messages played while it
		// is off are blanked before OnGUI draws them.
		if(isOn){
			
			bundleUpdate(bundle_laptime);
			bundleUpdate(bundle_laptime_lapend);
			bundleUpdate(bundle_lap);
			bundleUpdate(bundle_score);
			bundleUpdate(bundle_lapscore);
			bundleUpdate(bundle_speed);
			bundleUpdate(bundle_speed_title);
			bundleUpdate(bundle_lap_place);
		}
		
		else{
			killAllMessages();
		}
		
	}
	
	// increment the display time while processing each bundle
	
	public void bundleUpdate(MessageGUIBundle bun){
	
		// The timer stops once it reaches messageLength, and a length of zero never advances it;
		// for example, a length of 2 at 60 fps is reached after about 120 frames, and then the
		// slot stops drawing.
		if( bun.displayTime < bun.messageLength ) bun.displayTime += Time.deltaTime;
	
	}
	
	// display the labels for every bundle (there are a lot)
	
	public void OnGUI(){
		
		// Slots are drawn in this order, so where rectangles overlap, later slots draw over
		// earlier ones.
		ongui_bundle(bundle_laptime);
		ongui_bundle(bundle_lap);
		ongui_bundle(bundle_laptime_lapend);
		ongui_bundle(bundle_lapscore);
		ongui_bundle(bundle_score);
		ongui_bundle(bundle_speed);
		ongui_bundle(bundle_speed_title);
		ongui_bundle(bundle_lap_place);
		
	}
	
	public void ongui_bundle(MessageGUIBundle bun){
	
		// A messageLength of zero keeps the message on screen until it is cleared; any other
		// length shows the message only while its timer is below that length.
		if( (bun.displayTime < bun.messageLength) || (bun.messageLength == 0) ){
			GUI.Label( bun.displayRect, bun.message, bun.messageStyle );
		}
		
	}
	
	
	
}
