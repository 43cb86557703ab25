/// <summary>
/// Moves a ship along a rail position that it is handed each physics step. hover_move stores the
/// given bead position and updates a scalar velocity from the "Accelerate" axis with friction and
/// clamping. It then snaps the ship and paddle onto the bead, passes the velocity to the Track_Rail
/// component on the same GameObject to advance its curve time, and finally yaws from the
/// "Horizontal" axis. do_start_hover resets rotation and velocity and seeds the bead before the
/// first step. hover_move does not call translate or findDirection.
/// </summary>
[System.Serializable]
public class Move_Ship_Hover_Component_Rails : UnityEngine.MonoBehaviour
{
	public float movespeed;
	public float turnSpeed;
	private UnityEngine.Vector3 movement;
	public UnityEngine.Transform target_track;
	public UnityEngine.Transform transformPaddle;
	public float turnLookat_distance;
	private UnityEngine.Ray lookRay_forward;
	private UnityEngine.Ray turnRay_left;
	private UnityEngine.Ray turnRay_right;
	private int trackHit;
	public float trackDistance;
	public float adjustSpeed;
	private UnityEngine.Quaternion fromRotation;
	private UnityEngine.Quaternion toRotation;
	private UnityEngine.Vector3 targetNormal;
	private UnityEngine.RaycastHit hit;
	private float weight;
	private float range;
	public float min_hover_dist;
	public float max_hover_dist;
	private float hover_dist;
	private float hover_dist_tmp;
	public float strafespeed;
	private float maxBreak;
	private float maxAccel;
	public float turnRotSpeed;
	private float maxRotateTo_vertical;
	private float maxRotateTo_horizontal;
	private UnityEngine.Vector3 rotateTo;
	private float rotateAmt;
	public float topSpeed;
	private float acceleration;
	private float friction;
	private float velocity;
	private UnityEngine.Vector3 railsBead;
	public UnityEngine.Vector3 starting_rotation;
	/// <summary>
	/// Sets the default tuning values; public fields can still be replaced by serialized Inspector
	/// values.
	/// </summary>
	public Move_Ship_Hover_Component_Rails()
	{
		this.movespeed = 25;
		this.turnSpeed = 5;
		this.turnLookat_distance = 4f;
		this.trackDistance = 5;
		this.adjustSpeed = 1;
		this.weight = 1;
		this.range = 100;
		this.min_hover_dist = 0.5f;
		this.max_hover_dist = 3;
		this.hover_dist = 1f;
		this.strafespeed = 5f;
		this.maxBreak = -0.1f;
		this.maxAccel = 1f;
		this.turnRotSpeed = 2;
		this.maxRotateTo_vertical = 1f;
		this.maxRotateTo_horizontal = 1f;
		this.topSpeed = 1f;
		this.acceleration = 0.5f;
		this.friction = -0.8f;
		this.starting_rotation = new UnityEngine.Vector3(0, 0, 0);
	}
	
	public  virtual  void do_start_hover(UnityEngine.Vector3 bead)
	{
		UnityEngine.Debug.Log("Start Hover...");
		// Rotation is reset to the starting_rotation Euler angles and velocity to zero, so every
		// hover start begins at rest; the bead is stored now and follow_bead snaps onto it on the
		// next step.
		this.transform.rotation = UnityEngine.Quaternion.Euler(this.starting_rotation);
		this.velocity = 0;
		update_trackBead(bead);
	}
	
	public  virtual  void turn()
	{
		// The horizontal axis is clamped to [-1,1] and scaled by turnSpeed and the frame time; for
		// example, axis 1, turnSpeed 5 and deltaTime 0.02 give 0.1 per step.
		this.transform.RotateAroundLocal(UnityEngine.Vector3.up, UnityEngine.Mathf.Clamp(UnityEngine.Input.GetAxis("Horizontal"),-1,1) * this.turnSpeed * UnityEngine.Time.deltaTime);
	}
	
	public  virtual  void follow_bead()
	{
		// Position is set straight to the bead, so any offset built up in translate does not carry
		// over. The velocity becomes a curve-time step in Track_Rail, which divides it by the
		// segment distance: velocity 1 over distance 50 adds 0.02.
		this.transform.position = this.railsBead;
		this.transformPaddle.position = this.transform.position;
		Track_Rail track_component = (Track_Rail)this.GetComponent(typeof(Track_Rail));
		track_component.Move_curve_time(this.velocity);
	}
	
	public  virtual  void findDirection()
	{
		UnityEngine.Vector3 forward = this.transform.TransformDirection(UnityEngine.Vector3.forward);
		UnityEngine.Vector3 down = this.transform.TransformDirection(UnityEngine.Vector3.down);
		UnityEngine.Vector3 up = this.transform.TransformDirection(UnityEngine.Vector3.up);
		
		down.Normalize();
		up.Normalize();
		
		UnityEngine.Debug.DrawRay(hit.point, hit.normal, UnityEngine.Color.white);
		
		if ( forward != UnityEngine.Vector3.zero )
		{
			(this.railsBead - this.transform.position).Normalize();
			this.transform.position = this.railsBead;
			this.transformPaddle.position = this.transform.position;
		}
	}
	
	public  virtual  void translate()
	{
		// A vertical strafe is applied only if the resulting distance to the bead stays within
		// [min_hover_dist, max_hover_dist]; a move that would give a distance of 3.2 is dropped
		// when the maximum is 3.
		movement = UnityEngine.Vector3.up * UnityEngine.Input.GetAxis("Vertical") * UnityEngine.Time.deltaTime * this.strafespeed;
		this.hover_dist_tmp = UnityEngine.Vector3.Distance(this.railsBead, this.transform.position + movement);
		if ( !(this.hover_dist_tmp < this.min_hover_dist) && !(this.hover_dist_tmp > this.max_hover_dist) )
		{
			this.hover_dist = this.hover_dist_tmp;
			this.transform.Translate(movement, UnityEngine.Space.World);
		}
		
		// Forward motion runs along the negative forward axis by velocity per call, with no
		// deltaTime scaling.
		movement = this.transform.forward * -1f * this.velocity;
		this.transform.Translate(movement, UnityEngine.Space.World);
		UnityEngine.Debug.DrawRay(this.transform.position, this.transform.forward, UnityEngine.Color.white);
	}
	
	public  virtual  void velocity_kinematics()
	{
		// With acceleration 0.5, deltaTime 0.02, movespeed 25 and a full axis value of 1, this
		// adds 0.25. Friction then subtracts 0.016, and the result is clamped to [0, topSpeed].
		// Braking is capped at maxBreak (-0.1), and velocity never goes below zero, so the ship
		// cannot reverse.
		velocity = velocity + (acceleration * UnityEngine.Time.deltaTime * movespeed * UnityEngine.Mathf.Clamp(UnityEngine.Input.GetAxis("Accelerate"), maxBreak, maxAccel));
		velocity = velocity + (friction * UnityEngine.Time.deltaTime);
		velocity = UnityEngine.Mathf.Clamp(velocity, 0, this.topSpeed);
	}
	
	public  virtual  void update_trackBead(UnityEngine.Vector3 bead)
	{
		this.railsBead = bead;
	}
	
	public  virtual  void hover_move(UnityEngine.Vector3 bead)
	{
		// The bead and velocity are updated before follow_bead, so the snap uses this step's bead
		// and the curve advances by this step's speed.
		update_trackBead(bead);
		velocity_kinematics();
		follow_bead();
		turn();
	}
}
