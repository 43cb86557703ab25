/*
 * Shows a countdown as a series of textures, moving to the next one every numberLength seconds,
 * with a short random stretch flicker at each change. Starting locks the ship's controls and
 * paddle on the same object. LateUpdate frees the paddle once the flicker on frame 2 ends. When
 * the flicker on the last texture ends, it frees the controls and starts the lap. It hides the
 * countdown after frame passes the last index. OnGUI draws the current texture.
 */
using UnityEngine;

public class Countdown : MonoBehaviour {
	public Texture[] countdownTexture = new Texture[4];
	public float numberLength = 1;

	public Vector2 desiredScreenPosition = new Vector2(0.5f,0.85f);
	public float sizeW = 0.25f;
	public float sizeH = 0.25f;
	public float alpha = 1;
	private int frame = 0;

	private float numberTimer;
	private bool visible = false;
	
	public float aspect = 1;
	
	public float holoFlickerLength = 0.12f;
	public float holoFlickerIntensity = 0.5f;
	public int holoFlickerSpeed = 25;
	
	private float holoFlickerTimer = 0;
	private float holoFlickerSkew;

	private int soundCount = 0;

	void Start () {
		
		startCountdown();
	
	}

	public virtual void startCountdown(){
		visible = true;
		frame = 0;
		
		numberTimer = numberLength;
		
		holoFlickerTimer = holoFlickerLength;
		// The skew is uniform in [-intensity, intensity]; an intensity of 0.5 gives a value from
		// -0.5 to 0.5.
		holoFlickerSkew = Random.value*2*holoFlickerIntensity - holoFlickerIntensity;
		
		(GetComponent(typeof(Move_Ship_Hover_Component)) as Move_Ship_Hover_Component).doLockControls(true);
		 (GetComponent(typeof(Move_Ship_Hover_Component)) as Move_Ship_Hover_Component).doLockPaddle(true);
	}

	void playSound(int val){
		// This runs every frame, but a sound plays only when val catches up with soundCount, so
		// each number sounds once.
		if(val == soundCount){
			if(soundCount == 0 || soundCount == 1 || soundCount == 2)
			(GetComponent(typeof(SoundManager)) as SoundManager).play_startLow();
			else if(soundCount == 3)
			(GetComponent(typeof(SoundManager)) as SoundManager).play_startHigh();

			soundCount++;
		}
	}

	void LateUpdate () {
		
		if(!visible)return;
		
		if(holoFlickerTimer > 0){
			// The skew is redrawn when the timer crosses a 1/speed step; at 25 that is every 0.04
			// s, about three times in 0.12 s.
			int frameChange = (int)(holoFlickerTimer*holoFlickerSpeed);
			holoFlickerTimer -= Time.deltaTime;
			int newFrameChange = (int)(holoFlickerTimer*holoFlickerSpeed);
			if(frameChange != newFrameChange){
				holoFlickerSkew = Random.value*2*holoFlickerIntensity - holoFlickerIntensity;
			}
			
			// Clamping to exactly 0 matters because OnGUI stretches only while the timer is
			// nonzero.
			if(holoFlickerTimer < 0){holoFlickerTimer = 0;
			if(frame == countdownTexture.Length-1){
			(GetComponent(typeof(Move_Ship_Hover_Component)) as Move_Ship_Hover_Component).doLockControls(false);
			(GetComponent(typeof(LapManager)) as LapManager).StartLap();
			}
			if(frame >= countdownTexture.Length)visible = false;
				
				if(frame == 2)
				(GetComponent(typeof(Move_Ship_Hover_Component)) as Move_Ship_Hover_Component).doLockPaddle(false);
			}
			
		}
		playSound(frame);
		numberTimer -= Time.deltaTime;
		if(numberTimer <= 0){
			numberTimer = numberLength;
			
			holoFlickerTimer = holoFlickerLength;
			holoFlickerSkew = Random.value*2*holoFlickerIntensity - holoFlickerIntensity;
			
			frame+=1;
			
		}
		
	}
	
	
	
	void OnGUI () {
		if(visible){
			float w,h;
			w = sizeW;
			h = sizeH;
			
			if(holoFlickerTimer != 0){
				// Width and height change in opposite directions; a skew of 0.2 on 0.25 gives w
				// 0.3 and h 0.2.
				w = w*(1 + holoFlickerSkew );
				h = h*(1 - holoFlickerSkew );
			}
			
			// GUI y runs top-down, so the bottom-up fraction is flipped; the height scales by
			// width times aspect, which keeps its shape.
			Rect posRect=new Rect(
				(desiredScreenPosition.x - w/2) * Screen.width, 	//x
				(1-desiredScreenPosition.y - h/2) * Screen.height,	//y
				w * Screen.width,								//width
				h * (Screen.width * aspect));						//height
			
			int tex = frame;
			// Past the last index, the final texture stays shown until visible turns false.
			if(tex>=countdownTexture.Length)tex=countdownTexture.Length-1;
			Color guiColor = GUI.color;
			guiColor.a = alpha;
			GUI.color = guiColor;
			GUI.DrawTextureWithTexCoords(posRect, countdownTexture[tex], new Rect(0,0,1,1));
			guiColor = GUI.color;
			guiColor.a = 1;
			GUI.color = guiColor;
			
			
		}
	}
}
