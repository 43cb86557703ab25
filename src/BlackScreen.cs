/*
 * Shows a full-screen overlay plane in front of the main camera. It stays hidden until activate(),
 * which plays a burst of static textures for staticLength and then steps through textures, one
 * every frameLength, holding on the last one. Start must run before activate(), because activate()
 * uses the plane Start creates. Each LateUpdate recomputes scale and position from the camera, so
 * the overlay follows camera and screen changes.
 */
using UnityEngine;

public class BlackScreen : MonoBehaviour {


    private GameObject sprite;
    private bool visible;
	private bool staticd;

	private float near;

	public Texture[] textures = new Texture[14];
	private int texOn;

//----------------------------------
// DEFAULT SETTINGS
// This must be set when called
// (unless you want the white rectangle effect ;] )

	public float frameLength = 0.2f;
	public float staticLength = 0.1f;
	private float frameTimer;
	
	public Texture[] staticTex = new Texture[5];
	
	public float aspect = 0.565f;

	public float nearFactor = 1.5f;


	public virtual void Start () {
		sprite = GameObject.CreatePrimitive(PrimitiveType.Plane);
		sprite.collider.enabled = false;
		sprite.renderer.material.shader = Shader.Find("Particles/Alpha Blended");
		sprite.renderer.enabled = false;
    }
	
	public virtual void activate()
	{
		// static first, then the frames
		visible = true;
		staticd = true;
		texOn = 0;
		// The static phase lasts one staticLength, counted down in LateUpdate.
		frameTimer = staticLength;
		sprite.renderer.enabled = true;
	}

	public virtual void LateUpdate()
    {
		if (!visible) return;
		frameTimer -= Time.deltaTime;
		// The first timer expiry only ends the static phase; frame 0 then shows for a full
		// frameLength.
		if (staticd && frameTimer <= 0) {
			staticd = false;
			frameTimer = frameLength;
		} else if (!staticd && frameTimer <= 0) {
			frameTimer = frameLength;
			// texOn stops at the last index, so the final frame stays on screen.
			if (texOn < textures.Length - 1) texOn++;
		}
		// This picks the static texture by elapsed fraction; with staticLength 0.1, five textures
		// and a timer of 0.06, (0.04 / 0.1) * 5 = 2 gives staticTex[2].
		if (staticd) sprite.renderer.material.mainTexture = staticTex[(int)((staticLength - frameTimer) / staticLength * staticTex.Length) % staticTex.Length];
		else sprite.renderer.material.mainTexture = textures[texOn];
		setSpriteTransform();
    }
    
    private void calculateScale()
    {
		// The plane sits just beyond the near clip plane, so it is not clipped and lies in front
		// of the scene.
		near = Camera.main.near * nearFactor;
    
        var org = Camera.main.ScreenToWorldPoint(new Vector3(0,0,near ));
        // The 1.01 widens the plane slightly past the screen edge.
        var r = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 1.01f, 0, near ));
        // The height is derived from the screen width times aspect, not from Screen.height.
        var u = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.width * aspect, near ));
    
    // The factor of 0.1 converts world size to scale because the plane primitive is 10 units
    // across; the negative Z flips the texture.
    sprite.transform.localScale  = new Vector3(
    	Vector3.Distance(org, r)* 0.1f, 1, Vector3.Distance(org, u)*-0.1f);
    }
    
    
    private void setSpriteTransform() {
    	calculateScale();
    	
    	var screenPosition = new Vector3(0.5f * Camera.main.pixelWidth, 0.5f *  Camera.main.pixelHeight, near);

		sprite.transform.position = Camera.main.ScreenToWorldPoint(screenPosition);
		
		sprite.transform.LookAt(sprite.transform.position + Camera.main.transform.rotation * Vector3.up, Camera.main.transform.forward);
    }

}
