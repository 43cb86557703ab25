/// <summary>
/// Switches a ship between hover and fly movement. Awake fetches the sibling components, loads rail
/// points from a file, and builds the segments. Only after that does it start hover mode, because
/// the starting bead comes from those segments; it also turns off gravity. FixedUpdate sends each
/// physics step to the fly component or to the hover component by move_mode, and in hover mode it
/// feeds in Track_Rail's current bead position.
/// </summary>
[System.Serializable]
public class ShipControls_rails : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// mode_hover and cam_hover_id keep the default 0, while mode_fly and cam_fly_id are set to 1,
	/// so move_mode starts in hover.
	/// </summary>
	private int mode_hover;
	private int mode_fly;
	public int move_mode;
	private Move_Ship_Fly_Component flyComponent;
	private Move_Ship_Hover_Component_Rails hoverComponent;
	private Trigger_ToPortal_Component toPortalTriggerComponent;
	private Trigger_ToTrack_Component toTrackTriggerComponent;
	private Track_Rail railComponent;
	private Camera_Manager cameraManComponent;
	private int cam_hover_id;
	private int cam_fly_id;
	
	public ShipControls_rails()
	{
		this.mode_fly = 1;
		this.move_mode = this.mode_hover;
		this.cam_fly_id = 1;
	}
	
	public virtual void Awake()
	{
		do_init_components();
		load_railPoints();
		assign_move_mode_hover();
		// Gravity is turned off on the attached rigidbody; hover movement sets the position
		// directly each step.
		this.transform.rigidbody.useGravity = false;
	}
	
	public  virtual  void do_init_components()
	{
		// The Type is turned into its name string and looked up by name. A missing component is
		// only logged, and the matching field below is then left null.
		check_component(string.Empty + typeof(Move_Ship_Fly_Component));
		check_component(string.Empty + typeof(Move_Ship_Hover_Component_Rails));
		check_component(string.Empty + typeof(Trigger_ToPortal_Component));
		check_component(string.Empty + typeof(Trigger_ToTrack_Component));
		check_component(string.Empty + typeof(Camera_Manager));
		check_component(string.Empty + typeof(Track_Rail));
		
		flyComponent = (Move_Ship_Fly_Component)this.gameObject.GetComponent(typeof(Move_Ship_Fly_Component));
		hoverComponent = (Move_Ship_Hover_Component_Rails)this.gameObject.GetComponent(typeof(Move_Ship_Hover_Component_Rails));
		toPortalTriggerComponent = (Trigger_ToPortal_Component)this.gameObject.GetComponent(typeof(Trigger_ToPortal_Component));
		toTrackTriggerComponent = (Trigger_ToTrack_Component)this.gameObject.GetComponent(typeof(Trigger_ToTrack_Component));
		railComponent = (Track_Rail)this.gameObject.GetComponent(typeof(Track_Rail));
		cameraManComponent = (Camera_Manager)this.gameObject.GetComponent(typeof(Camera_Manager));
	}
	
	public  virtual  void load_railPoints()
	{
		// Track_Rail adds "Assets/" in front of this path. Create_Segments must run after loading
		// because it reads the loaded points.
		railComponent.load_points("Talrotec_Scripts/rails/pretzel_points.txt");
		railComponent.Create_Segments();
	}
	
	public  virtual  void check_component( string component )
	{
		UnityEngine.Component unityComponent = this.GetComponent(component);
		// A missing Unity component tests false here.
		if ( !unityComponent ) UnityEngine.Debug.LogError("There is no component: " + component);
	}
	
	public  virtual  void assign_move_mode_hover()
	{
		UnityEngine.Debug.Log("Assign move mode: hover");
		this.move_mode = this.mode_hover;
		// The bead arrives as an object and is unboxed to a Vector3. The cast needs a non-null
		// value, which means at least one segment must exist.
		hoverComponent.do_start_hover((UnityEngine.Vector3)(railComponent.Get_TrackBeadPosition()));
		cameraManComponent.SelectCamera(this.cam_hover_id);
	}
	
	public  virtual  void assign_move_mode_fly()
	{
		UnityEngine.Debug.Log("Assign move mode: fly");
		this.move_mode = this.mode_fly;
		flyComponent.do_start_fly();
		cameraManComponent.SelectCamera(this.cam_fly_id);
	}
	
	public  virtual  void FixedUpdate()
	{
		// The two mode values differ, so at most one branch runs each step.
		if ( this.move_mode == this.mode_fly ) flyComponent.fly_move();
		if ( this.move_mode == this.mode_hover ) hoverComponent.hover_move((UnityEngine.Vector3)(railComponent.Get_TrackBeadPosition()));
	}
	
	public  virtual  void OnTriggerEnter(UnityEngine.Collider other)
	{
		UnityEngine.MonoBehaviour.print("player triggered by something...");
	}
}
