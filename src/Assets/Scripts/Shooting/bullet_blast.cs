/*
 * Blast projectile that moves an invisible center forward each physics step and places itself on a
 * circle of the given radius around that center, so it spirals along its path. On hitting anything
 * not tagged Player, it deals 6 damage through the target's health manager.
 */
using UnityEngine;

public class Bullet_Blast : MonoBehaviour {
	
	public float velocity;
	private Vector3 dir_forward;
	
	public ParticleSystem peffect;

	public float damage=1;
	
	Vector3 centerPoint;
	bool didInitCenterPoint=false;
	public float radius=1.0f;          
	public float spinRate=2000f;      
	
	void Start () {}

	public virtual void FixedUpdate () {
		if(this.gameObject!=null)
			move();
	}
	public virtual void set_forward(Vector3 forward){dir_forward = forward; }
	public virtual void set_velocity(float val){velocity = val; }
	/// <summary>
	/// Negating the rate reverses which way the blast circles. The shooter calls this on only one
	/// blast of each pair.
	/// </summary>
	public virtual void doLeft(){spinRate*=-1;}
	public virtual void move () {
		// On the first move, the spawn position becomes the circle's center, so set_forward and
		// set_velocity must be called before the first FixedUpdate.
		if (!didInitCenterPoint) {
			didInitCenterPoint = true;
			centerPoint = transform.position;
		}
		
		Vector3 a1 = dir_forward*velocity;
		centerPoint+=a1;
		
		// RotateAround turns both the position and the orientation, so the up axis used here
		// changes each step. At 2000 degrees per second and a 0.02 s step, the blast moves 40
		// degrees around the circle per step.
		transform.position = centerPoint + transform.up * radius ;
		transform.RotateAround(centerPoint, transform.right, spinRate * Time.deltaTime);
		
	}
	public virtual void OnCollisionEnter (Collision collision){
		if (collision.collider.gameObject.tag == "Player") return;
		
		if((ObjectHealthManager)collision.collider.gameObject.GetComponent (typeof(ObjectHealthManager)))
			((ObjectHealthManager)collision.collider.gameObject.GetComponent (typeof(ObjectHealthManager))).DamageHealth (6);
	}
}
