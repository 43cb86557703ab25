/*
 * Runs one menu button, drawn as a textured plane just in front of the main camera. Static fields
 * shared by every instance hold the highlighted number, the button count and click and axis edge
 * state. Mouse hover and joystick axis therefore move a single highlight across all buttons. The
 * highlighted button grows while others shrink; all wobble and randomly flicker. click carries out
 * the onClick action, such as loading a scene, toggling graphics or calling the Enabler, and
 * setVisible and flicker let other scripts swap which buttons show.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public int buttonNumber;
	public int defaultNumber;
	/// <summary>
	/// The button whose buttonNumber equals this is highlighted; buttonNumber -1 keeps a button out
	/// of navigation.
	/// </summary>
	[System.NonSerialized] static int buttonOn;
	[System.NonSerialized] static float lastHV = 0;
	/// <summary>
	/// When nonzero, replaces the shared button count on Start or on becoming visible; 0 leaves it
	/// unchanged.
	/// </summary>
	public int setBounds;
	public float joyThreshold = 0.3f;
	public bool buttonIsVertical;
	public float flickerChance = 0.3f;
	
	private float sizeOn = 1;
	[System.NonSerialized]static bool lastClick;
	public float sizeLoss = 0.3f; //A value between 0 and 1, the extent to which we actually let the button shrink
	public float sizeSpeed =1; //how fast the button shrinks/waxes
	/// <summary>
	/// Used when Time.deltaTime is 0, as under a zero time scale, so the animations keep moving.
	/// </summary>
	public float deltaTimeSubstitute = 0.1f;
	
	public float sizeW;
	public float sizeH;
	private GameObject sprite;
	
	public bool visible = true;
	
	public Vector2 desiredScreenPosition = new Vector2(0,0);
	
	private Vector3 position;
	
	private float near;
	[System.NonSerialized]
	public static GraphicsLevel graphics = GraphicsLevel.HIGH;
	
	public Texture texture;
	public Texture texture2;
	
	public Enabler enabler;
	
	[System.NonSerialized] static int bounds = 1;
	
	public float holoFlickerLength = 0.12f;
	public float holoFlickerIntensity = 0.5f;
	public int holoFlickerSpeed = 25;
	
	private float holoFlickerTimer = 0;
	private float holoFlickerSkew;
	
	public ButtonType onClick;
	
	public float aspect = 0.5625f;
	
	/// <summary>
	/// Per-axis rotation in degrees, kept within ±maxWiggle; the axes start at different values so
	/// they move out of step.
	/// </summary>
	private Vector3 wiggleSign = new Vector3(1,1,1);
	private float maxWiggle = 4;
	private Vector3 wiggle = new Vector3(0,2,4);
	public float wiggleRate = 0.002f;
	public float nearFactor = 1.1f;
	
	/// <summary>
	/// The plane exists only when a texture is set, and every later sprite access checks the same
	/// condition. Each visible navigable button resets the shared highlight and count, so the last
	/// one started wins.
	/// </summary>
	void Start () {
		MainMenu self = this;
		lastHV = 0;
		if(texture != null){
			sprite = GameObject.CreatePrimitive(PrimitiveType.Plane);
			self.calculateScale();
		}
		self.setSpriteTransform();
		if(texture != null){
			self.chooseTexture();
			sprite.renderer.material.shader = Shader.Find("Particles/Alpha Blended");
		}
		if(buttonNumber != -1 && visible){
			buttonOn = defaultNumber;
			if(setBounds != 0)bounds = setBounds;
		}
		
		// Buttons outside navigation keep a fixed size; the rest are clamped to 1 ± sizeLoss/2 in
		// LateUpdate.
		if(buttonNumber == -1)sizeLoss = 0;
		sizeOn = 1 - sizeLoss;
		lastClick = false;
	}
	
	private void calculateScale(){
		// Measures the world span of sizeW screen widths and of sizeH times width*aspect at
		// distance near. The 0.1 factor undoes the primitive plane's 10-unit size, and the
		// negative z mirrors the plane.
		near = Camera.main.near*nearFactor;
		
		Vector3 nullPoint 	  = Camera.main.ScreenToWorldPoint(new Vector3(0,						0, near));
		Vector3 horizontalEnd = Camera.main.ScreenToWorldPoint(new Vector3(sizeW * Screen.width,	0, near));
		Vector3 verticalEnd   = Camera.main.ScreenToWorldPoint(new Vector3(0,	sizeH *(Screen.width*aspect), near));
		sprite.transform.localScale = new Vector3(Vector3.Distance(nullPoint,horizontalEnd)*0.1f, 1, Vector3.Distance(nullPoint,verticalEnd)*-0.1f);
		
	}
	
	private void chooseTexture (){
		MainMenu self = this;
		switch (onClick) {
		case ButtonType.GRAPHICS:{
			
			if (graphics == GraphicsLevel.LOW) self.setTexture(2);
			else     								   	 self.setTexture(1);
			break;}

		default:{
							self.setTexture(1);
			break;
			}
		}
	}
	
	private void setTexture(int tex){
		switch (tex) {
		case 1:{sprite.renderer.material.mainTexture = texture; break;}
		case 2:{sprite.renderer.material.mainTexture = texture2; break;}
		default:{break;
			}
		}
	}

	public virtual void click(){
		MainMenu self = this;
		switch (onClick) {
		case ButtonType.GRAPHICS:{
			
			if (graphics == GraphicsLevel.LOW) {
				graphics = GraphicsLevel.HIGH;
			}
			else {
				graphics = GraphicsLevel.LOW;
			}
			self.chooseTexture();
			
			break;
		}
		case ButtonType.ABOUT:{
			Application.LoadLevel("about");
			break;
		}
		case ButtonType.SETTINGS:{
			Application.LoadLevel("settings");
			break;
		}
		case ButtonType.REPLAY:{
			Application.LoadLevel(Application.loadedLevelName);
			break;
		}
		case ButtonType.START:{
			Application.LoadLevel("scene_menu_space");
			break;
		}
		case ButtonType.FINISH:{
			
			// Loads the scene for the stage chosen in ship select; an unmatched stage does
			// nothing.
			switch (ShipSelectButton.stageSelected) {
				case StageCategory.ISLAND:{Application.LoadLevel("alpha_ai_island");break;}
				case StageCategory.SPACE:{Application.LoadLevel("integrating_sampleSpace_asteriods");break;}
				case StageCategory.TUTORIAL:{Application.LoadLevel("alpha_tutorial");break;}
				default:{break;}
				}
				break;
		}
		case ButtonType.RETURN_TO_MENU:{
			Application.LoadLevel("menu");
			break;
		}
		case ButtonType.STAGE:{
			enabler.doThatEnablin();
			break;
		}
		case ButtonType.QUIT:{
			Application.Quit();
			break;
		}
		default:{
			
			break;
		}
			
		}
	}
	
	void Update () {
		if(visible){
			// Hit test in screen fractions, with desiredScreenPosition as the button centre;
			// hovering moves the shared highlight here.
			Vector2 cursorPosition = desiredScreenPosition - new Vector2(sizeW/2,sizeH/2);
			Vector2 mousePosition = new Vector2(Input.mousePosition.x/Screen.width,Input.mousePosition.y/Screen.height);
			if(!(mousePosition.x<cursorPosition.x || mousePosition.x>(cursorPosition.x+sizeW) ||
			   	 mousePosition.y<cursorPosition.y || mousePosition.y>(cursorPosition.y+sizeH))){
				
				if(buttonNumber != -1 && onClick != ButtonType.NONE)buttonOn = buttonNumber;
				if(Input.GetMouseButtonDown(0))click();
			}
		}
		if(visible && buttonOn == buttonNumber){
			
			// Since lastClick is shared, holding joystick button 0 clicks only once, even across
			// buttons.
			if(Input.GetKey(KeyCode.JoystickButton0)){
				
				if(!lastClick)
				{
					click();
					lastClick =true;
				}}
			else lastClick = false;
			
			if(bounds != 1){
				string axisString = (buttonIsVertical == true) ? "Vertical":"Horizontal";
				
				// Acts only on the edge where the axis first passes the threshold. With bounds 4,
				// a positive push from 3 wraps to 0, and a negative push from 0 gives (4+0-1)%4 =
				// 3.
				if(Input.GetAxis(axisString) > joyThreshold && !(lastHV > joyThreshold)) buttonOn = (buttonOn+1)%bounds;
				if(Input.GetAxis(axisString) < -joyThreshold && !(lastHV < -joyThreshold)) buttonOn = (bounds+buttonOn-1)%bounds;
				
				lastHV = Input.GetAxis(axisString);
			}
		}
		
	}
	void LateUpdate () {
		MainMenu self = this;
		float dt = Time.deltaTime;
		if(dt == 0)dt = deltaTimeSubstitute;
		if(holoFlickerTimer > 0){
			int frameChange = (int)(holoFlickerTimer*holoFlickerSpeed);
			holoFlickerTimer -= dt;
			int newFrameChange = (int)(holoFlickerTimer*holoFlickerSpeed);
			if(frameChange != newFrameChange){
				holoFlickerSkew = Random.value*2*holoFlickerIntensity - holoFlickerIntensity;
			}
			if(holoFlickerTimer < 0)holoFlickerTimer = 0;
			
		}
		else if(buttonOn == buttonNumber && visible){
			// A highlighted button flickers about flickerChance times per second.
			if(Random.value<=flickerChance*dt){
				
				holoFlickerTimer = holoFlickerLength;
				holoFlickerSkew = Random.value*2*holoFlickerIntensity - holoFlickerIntensity;
			}
		}
		if(visible && buttonOn == buttonNumber){
			sizeOn += dt*sizeSpeed;
			if(sizeOn > 1 + sizeLoss/2)sizeOn = 1 + sizeLoss/2;
			
			
		}
		
		if(!visible || buttonOn != buttonNumber){
			sizeOn -= dt*sizeSpeed;
			if(sizeOn < 1-sizeLoss/2)sizeOn = 1-sizeLoss/2;
			
			
		}
		
		
		
		// Each axis moves by (critPoint - angle²) times its sign per frame, so it moves fastest
		// near zero and slowest near ±maxWiggle, where the sign flips. With maxWiggle 4, critPoint
		// is 17.6, and a step at angle 0 is 17.6*0.002 = 0.035 degrees; a highlighted button uses
		// 26.4 and so wobbles faster.
		if(wiggleRate != 0){
			
			Vector3 grad = new Vector3(wiggle.x*wiggle.x,wiggle.y*wiggle.y,wiggle.z*wiggle.z);
			
			float critPoint = maxWiggle*maxWiggle*1.1f;
			if(buttonOn == buttonNumber)critPoint*=1.5f;
			grad = new Vector3(critPoint,critPoint,critPoint)-grad;
			
			grad = new Vector3(
			grad.x*wiggleSign.x,
			grad.y*wiggleSign.y,
			grad.z*wiggleSign.z
			);
						
			wiggle += grad*wiggleRate; //takes the infamous derivative of sin(x)
			
			if(wiggle.x > maxWiggle) {wiggle.x = maxWiggle; wiggleSign.x *= -1;}
			if(wiggle.x < -maxWiggle) {wiggle.x = -maxWiggle;wiggleSign.x *= -1;}
			
			if(wiggle.y > maxWiggle) {wiggle.y = maxWiggle;wiggleSign.y *= -1;}
			if(wiggle.y < -maxWiggle) {wiggle.y = -maxWiggle;wiggleSign.y *= -1;}
			
			if(wiggle.z > maxWiggle) {wiggle.z = maxWiggle;wiggleSign.z *= -1;}
			if(wiggle.z < -maxWiggle) {wiggle.z = -maxWiggle;wiggleSign.z *= -1;}
		}
		if(texture!=null){
			// The plane stays rendered through a flicker after hiding, so setVisible(false)
			// followed by flicker() gives a brief glitch before it vanishes.
			sprite.renderer.enabled = visible || holoFlickerTimer>0;
		}
		
		if(visible || holoFlickerTimer>0) self.setSpriteTransform();
		
	}
	
	public virtual void  flicker(){
			holoFlickerTimer = holoFlickerLength;
			holoFlickerSkew = Random.value*2*holoFlickerIntensity - holoFlickerIntensity;
			
	}
	
	
	/// <summary>
	/// Rebuilds scale from calculateScale on each call, applies the size pulse when more than one
	/// button is navigable, and applies the flicker skew, widening x while narrowing z. It then
	/// places the plane at the screen point, aligns it to the camera's orientation and adds the
	/// wiggle rotation.
	/// </summary>
	private void setSpriteTransform(){
		MainMenu self = this;
		if(texture != null){
			self.calculateScale();
			if(buttonNumber != -1 && bounds >1)sprite.transform.localScale = sprite.transform.localScale*sizeOn;
			
			if(holoFlickerTimer != 0){
				float barf = sprite.transform.localScale.x*(1 + holoFlickerSkew );
				Vector3 tempScale = sprite.transform.localScale;
				tempScale.x = barf;
				sprite.transform.localScale = tempScale;
				
				barf = sprite.transform.localScale.z*(1 - holoFlickerSkew);
				tempScale = sprite.transform.localScale;
				tempScale.z = barf;
				sprite.transform.localScale = tempScale;
			}
			
			Vector3 position = new Vector3(desiredScreenPosition.x*Camera.main.pixelWidth,desiredScreenPosition.y*Camera.main.pixelHeight, near);
			sprite.transform.position = Camera.main.ScreenToWorldPoint(position);
			sprite.transform.LookAt (sprite.transform.position+Camera.main.transform.rotation*Vector3.up,Camera.main.transform.forward);
			 if(wiggleRate != 0)
			sprite.transform.Rotate(wiggle);
			
		}
	}
	
	/// <summary>
	/// Only a hidden navigable button becoming visible resets the shared highlight and count. It
	/// also seeds lastClick with the joystick state, so a press held from the previous screen
	/// doesn't click here.
	/// </summary>
	public virtual void setVisible(bool vis){
		if(vis && !visible && buttonNumber!=-1){
			lastClick = Input.GetKey(KeyCode.JoystickButton0);
			buttonOn = defaultNumber;
			if(setBounds != 0)bounds = setBounds;
		}
		visible = vis;
	}
	
}
