/*
 * Laser projectile that moves a fixed step along its set direction on every physics tick. When it
 * hits anything not tagged Player, it spawns an effect and deals 2 damage if the target has a
 * health manager.
 */
using UnityEngine;

public class Bullet_Laser : MonoBehaviour {

	public float velocity;
	private Vector3 dir_forward;

	public ParticleSystem peffect;
	
	public float damage=1;
	
	void Start () {}

	public virtual void FixedUpdate () {
		if(this.gameObject!=null)
			move();
	}
	public virtual void set_forward(Vector3 forward){dir_forward = forward; }
	public virtual void set_velocity(float val){velocity = val; }

	public virtual void move () {
		// The step is not scaled by time, so velocity means distance per FixedUpdate. Translate
		// works in local space by default, which matches world axes only because shots spawn with
		// identity rotation.
		Vector3 a1 = dir_forward*velocity;
		transform.Translate (a1);
	} 

	public virtual void OnCollisionEnter (Collision collision){
		if (collision.collider.gameObject.tag == "Player") return;

		ParticleSystem p = Instantiate (peffect, collision.contacts[0].point, Quaternion.identity) as ParticleSystem;
		// The damage field sets how many seconds the spawned effect lasts before it is destroyed.
		Destroy (p.gameObject,damage);

		if((ObjectHealthManager)collision.collider.gameObject.GetComponent (typeof(ObjectHealthManager)))
				((ObjectHealthManager)collision.collider.gameObject.GetComponent (typeof(ObjectHealthManager))).DamageHealth (2);
	}
}
