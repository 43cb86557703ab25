/*
 * Draws an animated racer portrait on the GUI, with a burst of static frames in front of each
 * change. startPortrait picks a frame array by racer and mood and arms staticTimer and
 * portraitTimer. LateUpdate counts static down first, then portrait time, and when the portrait
 * expires it falls back to the selected ship's Normal frames, or to nothing after BSOD. OnGUI
 * turns elapsed time into a frame index and draws static or portrait, skewing width against height
 * while a holo flicker runs. While the default shows, static bursts also start at random.
 */
using UnityEngine;

public class InnerPortraitDrawer : MonoBehaviour {
	public Vector2 desiredScreenPosition;
	public float sizeW;
	public float sizeH;
	
	/// <summary>
	/// Frames of the portrait being shown; null leaves only static, or nothing, to draw.
	/// </summary>
	private Texture[] textureOn;
	public Texture[] staticTexture = new Texture[5];
	public float staticLength = 0.3f;
	public float portraitLength = 0.75f;
	public float frameLength = 0.08f;
	public float portraitFrameLength = 0.2f;
	private float staticTimer = 0;
	private float portraitTimer = 0;
	/// <summary>
	/// True while the default portrait shows; only then can random static bursts fire.
	/// </summary>
	private bool onDefault = false;
	
	public float aspect = 0.5625f;
	
	public float holoFlickerLength = 0.12f;
	public float holoFlickerIntensity = 0.5f;
	public int holoFlickerSpeed = 25;
	
	private float holoFlickerTimer = 0;
	private float holoFlickerSkew;
	
	public float staticChance = 0.2f;
	
	private PortraitCategory currentCategory = PortraitCategory.NONE;
	private RacerCategory currentRacer = RacerCategory.PLAYER;
	
	private Texture[] defaultTexture;
	
	public Texture[] bsodTexture = new Texture[5];
	public Texture[] monkeyNormal = new Texture[1];
	public Texture[] monkeyHappy = new Texture[1];
	public Texture[] monkeyWorried = new Texture[1];
	public Texture[] monkeyAngry = new Texture[1];
	public Texture[] catNormal = new Texture[1];
	public Texture[] catHappy = new Texture[1];
	public Texture[] catWorried = new Texture[1];
	public Texture[] catAngry = new Texture[1];
	public Texture[] dogNormal = new Texture[1];
	public Texture[] dogHappy = new Texture[1];
	public Texture[] dogWorried = new Texture[1];
	public Texture[] dogAngry = new Texture[1];
	public Texture[] badgerNormal = new Texture[1];
	public Texture[] badgerHappy = new Texture[1];
	public Texture[] badgerWorried = new Texture[1];
	public Texture[] badgerAngry = new Texture[1];
	
	/// <summary>
	/// Portrait timer for eternal portraits; OnGUI spots that case because portraitTimer then
	/// exceeds portraitLength.
	/// </summary>
	private float huge = 99999; //99,999 seconds

	/// <summary>
	/// The default is the Normal set of the ship chosen in the menu; a selection matching none of
	/// the four leaves it null.
	/// </summary>
	void Start () {
		switch (ShipSelectButton.shipSelected) {
		case RacerCategory.MONKEY:
		{defaultTexture = monkeyNormal;break;}
		case RacerCategory.CAT:
		{defaultTexture = catNormal;break;}
		case RacerCategory.BADGER:
		{defaultTexture = badgerNormal;break;}
		case RacerCategory.DOG:
		{defaultTexture = dogNormal;break;}
		default:
			break;
		}
		
		textureOn = defaultTexture;
		onDefault = true;
	}
	
	
	
	/// <summary>
	/// Ignored when the same category and racer already show, and once BSOD is up nothing replaces
	/// it. NONE clears the portrait behind a static burst; any other category arms both timers and
	/// picks frames by racer and mood.
	/// </summary>
	public virtual void startPortrait(PortraitCategory category, RacerCategory racer, bool eternal){
	
		if(category == currentCategory && racer == currentRacer)return;
		if(racer == RacerCategory.PLAYER)racer = ShipSelectButton.shipSelected;
		if(currentCategory == PortraitCategory.BSOD){
			return;
		}
		if(category == PortraitCategory.NONE){
			if(textureOn!=null){
				textureOn = null;
				
				staticTimer = staticLength;
				portraitTimer = 0;
				
			}
		}
		else {
			// BSOD frames set here survive the racer switch below, since no mood case there
			// matches BSOD.
			if(category ==  PortraitCategory.BSOD){
				textureOn = bsodTexture;
				portraitLength = bsodTexture.Length*frameLength; //this is because the length of these textures may be changing.
			}
			staticTimer = staticLength;
			if (eternal)
				portraitTimer = huge;
			else
				portraitTimer = portraitLength;
			
			switch (racer) {
			case RacerCategory.MONKEY:
			{switch (category) {
				
				case PortraitCategory.ANGRY:{textureOn = monkeyAngry;break;}
				case PortraitCategory.WORRIED:{textureOn = monkeyWorried;break;}
				// Clearing the default means expiry falls back to null, so only static bursts
				// remain afterwards.
				case PortraitCategory.FINALHAPPY:{defaultTexture = null;
					textureOn = monkeyHappy;
					break;}
				case PortraitCategory.HAPPY:{textureOn = monkeyHappy;break;}
				case PortraitCategory.NORMAL:{textureOn = monkeyNormal;break;}
					
				default:
					break;
				
				}break;
			}
			case RacerCategory.CAT:
			{switch (category) {
				
				case PortraitCategory.ANGRY:{textureOn = catAngry;break;}
				case PortraitCategory.WORRIED:{textureOn = catWorried;break;}
				case PortraitCategory.FINALHAPPY:{defaultTexture = null;
					textureOn = catHappy;
					break;}
				case PortraitCategory.HAPPY:{textureOn = catHappy;break;}
				case PortraitCategory.NORMAL:{textureOn = catNormal;break;}
					
				default:
					break;
				
				}break;
			}
			case RacerCategory.DOG:
			{switch (category) {
				
				case PortraitCategory.ANGRY:{textureOn = dogAngry;break;}
				case PortraitCategory.WORRIED:{textureOn = dogWorried;break;}
				case PortraitCategory.FINALHAPPY:{defaultTexture = null;
					textureOn = dogHappy;
					break;}
				case PortraitCategory.HAPPY:{textureOn = dogHappy;break;}
				case PortraitCategory.NORMAL:{textureOn = dogNormal;break;}
					
				default:
					break;
				
				}break;
			}
			case RacerCategory.BADGER:
			{switch (category) {
				
				case PortraitCategory.ANGRY:{textureOn = badgerAngry;break;}
				case PortraitCategory.WORRIED:{textureOn = badgerWorried;break;}
				case PortraitCategory.FINALHAPPY:{defaultTexture = null;
					textureOn = badgerHappy;
					break;}
				case PortraitCategory.HAPPY:{textureOn = badgerHappy;break;}
				case PortraitCategory.NORMAL:{textureOn = badgerNormal;break;}
					
				default:
					break;
				
				}break;
			}
			default:
				break;
			}
			
			onDefault = false;
			currentCategory = category;
			currentRacer = racer;
		}
	}
	
	void LateUpdate () {
		
		// A chance of staticChance*deltaTime per frame gives about staticChance bursts per second;
		// 0.2 at 60 fps is about 0.0033 per frame.
		if(onDefault && Random.value<=staticChance*Time.deltaTime)staticTimer = staticLength;
		// A holo flicker starts only in the last holoFlickerLength of a static burst that leads to
		// no portrait.
		if(staticTimer <= holoFlickerLength && staticTimer != 0 && holoFlickerTimer == 0 && textureOn == null){
			holoFlickerTimer = holoFlickerLength;
			holoFlickerSkew = Random.value*2*holoFlickerIntensity - holoFlickerIntensity;
		}
		
		if(holoFlickerTimer > 0){
			// Skew is re-rolled each time the timer crosses a 1/holoFlickerSpeed step; 25 gives a
			// new skew every 0.04 s.
			int frameChange = (int)(holoFlickerTimer*holoFlickerSpeed);
			holoFlickerTimer -= Time.deltaTime;
			int newFrameChange = (int)(holoFlickerTimer*holoFlickerSpeed);
			if(frameChange != newFrameChange){
				holoFlickerSkew = Random.value*2*holoFlickerIntensity - holoFlickerIntensity;
			}
			if(holoFlickerTimer < 0)holoFlickerTimer = 0;
			
		}
		
		// Portrait time only runs once static has reached zero.
		if(staticTimer > 0){
			staticTimer -= Time.deltaTime;
			if(staticTimer < 0)staticTimer = 0;
		}
		else if(portraitTimer > 0){
			portraitTimer -= Time.deltaTime;
			if(portraitTimer <= 0){
				// Nothing is drawn after BSOD, and currentCategory stays BSOD, so startPortrait
				// keeps refusing changes.
				if(currentCategory == PortraitCategory.BSOD){
					onDefault = false;
					textureOn = null;
				}
				else{
					onDefault = true;
					textureOn = defaultTexture;
					currentCategory = PortraitCategory.NORMAL;
				}
	
				portraitTimer = 0;
			// Going back to the default, or to blank, also passes through a static burst.
			staticTimer = staticLength;
				}
		}
	}
	
	void OnGUI () {
		
		
		
		
		if(textureOn!=null || staticTimer != 0){
			float w,h;
			w = sizeW;
			h = sizeH;
			
			if(holoFlickerTimer != 0){
				w = w*(1 + holoFlickerSkew );
				h = h*(1 - holoFlickerSkew );
			}
			
			// Position and width are fractions of screen width; height uses width*aspect so the
			// box keeps its shape. y is flipped because GUI y grows downward.
			Rect posRect=new Rect(
			(desiredScreenPosition.x - w/2) * Screen.width, 	//x
			(1-desiredScreenPosition.y - h/2) * Screen.height,	//y
			w * Screen.width,								//width
			h * (Screen.width * aspect));						//height
			
			
			int tex = 0;
			int size = 1;
			float timerBuff = 0;
			
			if(staticTimer != 0){
			size = staticTexture.Length;
			timerBuff = staticLength - staticTimer;
			tex = (int)(timerBuff/frameLength);
			}
			else
			{
			size = textureOn.Length;
			// An eternal portrait's timer starts at huge, so elapsed time is measured from huge
			// instead.
			if(portraitTimer > portraitLength)
				timerBuff = huge - portraitTimer;
			else
				timerBuff = portraitLength - portraitTimer;
		
			// Elapsed time over frame length, wrapped by array size. For example, 0.5 s at 0.2 s
			// per frame gives frame 2, and 2 % 1 = 0 for a single-frame mood.
			tex = (int)(timerBuff/portraitFrameLength);
			
			}
			
			tex = tex%size;
			 
			if(staticTimer == 0)
			GUI.DrawTextureWithTexCoords(posRect, textureOn[tex], new Rect(0,0,1,1));
			else
			GUI.DrawTextureWithTexCoords(posRect, staticTexture[tex], new Rect(0,0,1,1));
		
		}
	}
}
