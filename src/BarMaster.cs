/*
 * Creates a second camera that draws only layer 27 over the main camera's image, and copies the
 * main camera's pose and field of view into it when updatePosition is called; startFlicker starts
 * a short timer, and Update picks a new random skew at fixed steps until that timer runs out.
 */
using UnityEngine;


public class BarMaster : MonoBehaviour {
	public Camera cam;
	
	public Transform player;

	public float distanceToFollow = 5f;
	public float height = 1.4f;
	
	public float holoFlickerLength = 0.12F;
	public float holoFlickerIntensity = 0.5f;
	public int holoFlickerSpeed = 25;
	public float holoFlickerTimer;
	
	public float holoFlickerSkew;

    // Use this for initialization
    public virtual void Start () {
		GameObject go = new GameObject("BarCamera");
		go.AddComponent(typeof(Camera));
		cam = (Camera)go.GetComponent(typeof(Camera));
		// Only bit 27 is set, so this camera draws only layer 27; clearing depth alone and a depth
		// of 1 draw it over the main camera.
		cam.cullingMask = 1<<27;
		cam.clearFlags = CameraClearFlags.Depth;
		cam.depth = 1;
		cam.near = .1f;
	}
    
    public virtual void startFlicker()
    {
    	holoFlickerTimer = holoFlickerLength;
    	// Skew falls evenly in [-intensity, intensity], e.g. -0.5 to 0.5 for 0.5.
    	holoFlickerSkew = Random.value * 2 * holoFlickerIntensity - holoFlickerIntensity;
    }
    
    // Update is called once per frame
    public virtual void Update () {
		if (holoFlickerTimer > 0)
		{
		// The timer is cut into steps of 1/holoFlickerSpeed seconds, and the skew is drawn again
		// each time the step index drops; 0.12 * 25 starts at index 3, so about three new skews
		// before the timer ends.
		int flickerFrame = (int) (holoFlickerTimer * holoFlickerSpeed);
    	holoFlickerTimer -= Time.deltaTime;
    	int newFlickerFrame = (int) (holoFlickerTimer * holoFlickerSpeed);
    	
    	if (flickerFrame != newFlickerFrame) holoFlickerSkew = Random.value * 2 * holoFlickerIntensity - holoFlickerIntensity;
    	
    	if (holoFlickerTimer < 0) holoFlickerTimer = 0;
		}
    }
    
    
    public virtual void updatePosition()
    {
    			cam.transform.position = Camera.mainCamera.transform.position;
				cam.transform.rotation = Camera.mainCamera.transform.rotation;
				cam.fov = Camera.mainCamera.fov;
    }
}
