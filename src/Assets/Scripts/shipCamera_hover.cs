using UnityEngine;

[System.Serializable ()]
public class shipCamera_hover : MonoBehaviour
{
	//The transform of the paddle we are targeting
	public Transform target_paddle; 

	//The transform of the model...
	public Transform target_model;

	//The distance we want to keep from the model
	public float distanceToFollow = 5; 
	public float height = 1.4f;
	public float wavyFollow = 1;
	//How quickly we move towards the back     
	public float moveSpeed = 1; 

	//How fast we face the lookat
	public float rotationSpeed = 1; 

	//The FOV things
	public float FOVbase = 60;
	public float FOVmax = 90;
	public float FOVboost = 125;

	//how far away the clip should be set to
	public float lowQualityClip = 2000;
	public float highQualityClip = 10000;

	//just for our camera casting for look....
	private Ray targetRay; 
	//The point the camera will be at
	private Vector3 cameraPoint;

	//THE TUTORIAL TEXT GUI
	public TextMesh text_tut;
	public Vector3 textOffset;
	
	//how far to put the text from the camera's forward orientation...
	public float text_dist = 3;

	public bool usesText3D = false;

	public bool doCircleAroundLookAt = false;

	void Start ()
	{
		GraphicsLevel graph = MainMenu.graphics;
		// Levels other than HIGH and LOW leave the far clip unchanged; this runs only once, in
		// Start.
		if (graph == GraphicsLevel.HIGH) {
			camera.farClipPlane = highQualityClip;
		} else if (graph == GraphicsLevel.LOW) {
			camera.farClipPlane = lowQualityClip;
		}
	}

	void Update ()
	{
		//if there is a player...
		if (transform != null && target_model != null) {
			// When orbiting, look returns early, so only orbit_lookat moves the camera.
			look ();	
			orbit_lookat ();
			if (usesText3D == true)
				update_tutorial_text_position ();
		}
	}

	public void look ()
	{
		//for circular test.
		if (doCircleAroundLookAt == true)
			return;

		Debug.DrawLine (transform.position, target_paddle.position, Color.yellow);
		
		// The ray points backward from the paddle, so a distance of 5 lands 5 units behind it.
		targetRay = new Ray (target_paddle.position, -target_paddle.forward);
		Vector3 wavyPos = targetRay.GetPoint (distanceToFollow);

		//add the height
		Vector3 heightMod = Vector3.Scale (target_model.up, new Vector3 (height, height, height));
		// Height follows the model's up, so the camera rises along the ship's tilt.
		transform.position = wavyPos + heightMod;

		transform.up = target_model.up;
		transform.LookAt (target_model, target_model.up);

		Move_Ship_Hover_Component shipHoverComp = null;
		// The model's parent must carry Move_Ship_Hover_Component, and target_paddle must be set.
		shipHoverComp = target_model.parent.GetComponent (typeof(Move_Ship_Hover_Component)) as Move_Ship_Hover_Component;

		//so just change the focus on transform? rather than actually have to move it...
		float proper_vel = (shipHoverComp.ui_velocity / shipHoverComp.topSpeed) * shipHoverComp.BarMax;

		// With BarMaxNormal 100, proper_vel 50 gives 0.5, so the default fov is 75; at BarMaxBoost
		// it reaches FOVboost.
		float lerpCoeff;
		if (proper_vel < shipHoverComp.BarMaxNormal) {
			lerpCoeff = (proper_vel / shipHoverComp.BarMaxNormal);
			camera.fov = ((1 - lerpCoeff) * FOVbase) + (lerpCoeff * FOVmax);
		} else {
			//above normal boost values...
			lerpCoeff = (proper_vel - shipHoverComp.BarMaxNormal) / (shipHoverComp.BarMaxBoost - shipHoverComp.BarMaxNormal);
			camera.fov = ((1 - lerpCoeff) * FOVmax) + (lerpCoeff * FOVboost);
		}
	}
	
	public void update_tutorial_text_value (string txt)
	{
		text_tut.text = txt;
		Debug.Log ("got next tut text: " + text_tut.text);
	}

	public void update_tutorial_text_position ()
	{
		// textOffset is added in world space, after the forward offset.
		text_tut.transform.position = (transform.position + (transform.forward * text_dist)) + textOffset;
		text_tut.transform.rotation = transform.rotation;
	}

	public void orbit_lookat ()
	{
		if (doCircleAroundLookAt == true) {
			transform.LookAt (target_model, target_model.up);
			// Orbits at 20 degrees per second around the model's up axis.
			transform.RotateAround (target_model.position, target_model.up, 20 * Time.deltaTime);
		}
	}
}
