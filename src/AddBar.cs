/*
 * Draws a HUD bar as a plane primitive placed in front of the player's ship. Update turns a player
 * statistic chosen by barType into level, where 0 means full and 1 means empty. LateUpdate maps
 * that level onto the shader's _Level range and positions the plane through the BarMaster found on
 * the same object. After kill(), max falls toward 0 and pushes the shown level toward empty, while
 * BarMaster's flicker hides and skews the plane.
 */
using UnityEngine;


public class AddBar : MonoBehaviour {
	public Shader shader;
	public bool visible = true;
	private GameObject sprite;

    public Texture texture;
	public Texture texture_back;
	public Texture texture_blend;
    
    private float level;

	// missing some vars so that positioning is exact, particularly the aspect ratio
	public float aspect = 1f;
	public float alpha = 0.4f;
	public float BarDecay;
	public float projectForward = 10;
	public float projectUp;
	public float barTopBlue = 0.709f;
	public float barBottomBlue = 0.122f;
	public ShipControls player;
	public BarType barType;
	
	public float scale = 1f;
	private Vector3 lastHit;
	private int lastHitNum;
	
	private bool hitted;
	private bool killed;
	private float max = 1f;
	public float maxDropRate = 1f;
	
	public bool billboard;
	
	private BarMaster master;


    // Use this for initialization
    public virtual void Start () {
		// Level starts at 0, which is full, so the first _Level written below is 1.
		level = 0.0f;
		
		// Create sprite
		sprite = GameObject.CreatePrimitive(PrimitiveType.Plane) as GameObject;
		sprite.collider.enabled =false;
		
		if (billboard)
		{

			sprite.renderer.material.shader = Shader.Find("Particles/Alpha Blended");
			sprite.renderer.material.mainTexture = texture;
		}
		else
		{
	    	// Due to weirdness of "Cast" and Set Texture, had to create a shader  just for this asset
	    	// that removes the need of a cast
	    	sprite.renderer.material.shader = shader;
	    	sprite.renderer.material.SetTexture("_MainTex", texture);
		
			sprite.renderer.material.SetTexture("_BackTex", texture_back);	    
			sprite.renderer.material.SetTexture("_FillTex", texture_blend);
			// This value lasts only until the first LateUpdate, which writes the remapped value
			// instead.
			sprite.renderer.material.SetFloat("_Level", 1 - level);
	
		}
	    
	    // Raise to top layer
	    sprite.layer = 27;
	    // The extra 0.3 of alpha applies only in that scene, and it must be added before _Alpha is
	    // written below.
	    if (Application.loadedLevelName=="integrating_devSpace_asteriods") alpha += 0.3f;

	    sprite.renderer.material.SetFloat("_Alpha", alpha);
	    
	    }



    // Update is called once per frame
    
    public virtual void LateUpdate () {
    
    	if (master == null)
    	{
			// BarMaster is fetched lazily on the first LateUpdate, so BarMaster must sit on this
			// object and player must be set by then.
			master = (BarMaster)GetComponent (typeof (BarMaster));
    		master.player = player.transform;
    	}

    	// max moves below 1 only after kill(), so until then the plane is never hidden here.
    	if (master.holoFlickerTimer == 0 && max != 1 ) sprite.renderer.enabled = false;
    	else
    	{
    	sprite.renderer.enabled = true;
    	
		float sX = scale;
		float sZ = scale;
    	
    	if (master.holoFlickerTimer != 0)
    	{
    		sX *= 1 + master.holoFlickerSkew;
    		sZ *= 1 - master.holoFlickerSkew;
    	}
    	// When killed, 1 - max overrides a fuller level; for example, with max at 0.3 the bar
    	// shows at least 0.7 empty.
    	float lev = Mathf.Max(1 - max, level);
    	
 	    // This maps lev 0 to barTopBlue and lev 1 to barBottomBlue; with the defaults, lev 0.5
 	    // gives 0.5 * 0.587 + 0.122 = 0.4155.
 	    float r = ((1 - lev) * (barTopBlue - barBottomBlue) + barBottomBlue);
 	    
    	sprite.renderer.material.SetFloat("_Level", r);
    	// The negative X and Z scales flip the plane on both axes.
    	sprite.transform.localScale = new Vector3(-sX, 1, -sZ);
    
    	// Once killed, the plane stops following the ship and stays where it was last placed.
    	if (!killed)
    	{
    		master.updatePosition();
    		sprite.transform.position = player.transform.position + (player.transform.forward*projectForward) +  player.transform.up * projectUp;
    
		// A billboard is oriented by the camera's up axis; otherwise by the ship's forward axis,
		// using the ship's up as the up hint.
		if (billboard) sprite.transform.LookAt(sprite.transform.position + master.cam.transform.up, player.transform.forward);
		else sprite.transform.LookAt(sprite.transform.position + player.transform.forward, player.transform.up);
		}
		}
    }
    
    public virtual void kill()
    {
		killed = true;
		master.startFlicker();
    }
    
    public virtual void Update () {
		if (killed)
		{
			// max falls by maxDropRate per second and is clamped at 0; at a rate of 1 the bar
			// empties in one second.
			max -= Time.deltaTime * maxDropRate;
			if (max < 0) max = 0;
		}
		
		switch (barType)
		{
			case BarType.TIME:
				// This cycles from 0 to 1 every 20 seconds, because 0.05 * 20 = 1.
				level = Time.time * 0.05f % 1;
				break;
			case BarType.ENERGY:
				// For example, 30 energy out of 100 gives a level of 0.7.
				level = 1 - player.get_energy_amount() / player.get_max_energy();
				break;
			case BarType.VELOCITY:
				BarDecay = Mathf.Clamp01(BarDecay);
				// The fill is scaled by get_BarMax and not clamped, so a fill above 1 gives a
				// negative level.
				float fill = player.get_ui_velocity() / player.get_topSpeed() * player.get_BarMax();
				level = 1 - fill;
				break;
			case BarType.COOLDOWN:
				// With no player, the bar reads as empty.
				if (player != null) level = 1 - player.get_cooldown() / player.get_cooldownMax();
				else level = 1;
				break;
			case BarType.NONE:
				level = 0;
				break;
		}
    }
    
}
