/*
 * Fires a pair of shots from the left and right origins while the fire axis is held and the shot
 * interval has passed. If the ship has any energy, it fires two spinning blasts paid for with
 * energy; otherwise it fires two lasers that add heat. Every physics step also decays the heat.
 * Above 80% heat, launchNeedsEnergy blocks firing until heat falls below cooldown_point.
 * ShipControls, SoundManager and both movement components must sit on the same object.
 */
using UnityEngine;

public class ShootingManager : MonoBehaviour {

	public Transform shooter_body,shot_origin_L, shot_origin_R;

	public Bullet_Laser bulletTransform_Laser;
	public Bullet_Blast bulletTransform_Blast;

	public float bulletVelocity;

	public bool isBlast=false, isLeft=false, lockShooting=false;

	/// <summary>
	/// Minimum real-time seconds between volleys, measured from shot_timestamp.
	/// </summary>
	public float shot_interval=0.2f;
	public float shot_timestamp;

	public int blastEnergyCost=5;
	


	/// <summary>
	/// The heat value is kept clamped to 0..cooldown_max, and cooldown_point is the level it must
	/// fall below to end an overheat.
	/// </summary>
	public float cooldown=0; public float cooldown_max=2; public float cooldown_point;
	public float cooldown_heatrate = 0.05f, cooldown_decay = 0.01f;
	public int cooldown_energyCost = 15;
	public bool launchNeedsEnergy=false;
	
	// Use this for initialization
	void Start () {}
	
	public virtual void FixedUpdate () {

		// Heat is updated even while firing is blocked, so an overheated ship can still cool down.
		if(lockShooting==false && launchNeedsEnergy==false) input_shoot();
		update_cooldown ();
	}	

	public virtual void spawn_shot(){
		Vector3 s1 = shot_origin_L.position;
		Vector3 s2 = shot_origin_R.position;

		// Any positive energy is enough to pick blasts, so a ship with 3 energy still fires a
		// blast pair.
		if(((ShipControls)this.GetComponent (typeof(ShipControls))).get_energy_amount()>0) isBlast=true; else isBlast=false;

		if (isBlast==true) {

			((SoundManager)this.GetComponent (typeof(SoundManager))).play_shotLeft();
			((SoundManager)this.GetComponent (typeof(SoundManager))).play_shotRight();
			Bullet_Blast b1; Bullet_Blast b2;
			b1 = Instantiate(bulletTransform_Blast, s1, Quaternion.identity) as Bullet_Blast;
			b1.set_forward (shooter_body.forward);
			b1.set_velocity (bulletVelocity);
			
			b2 = Instantiate(bulletTransform_Blast, s2, Quaternion.identity) as Bullet_Blast;
			b2.set_forward (shooter_body.forward);
			b2.set_velocity (bulletVelocity);
			
			// Only the left blast has its spin reversed, so the two blasts circle in opposite
			// directions.
			b1.doLeft();
			
			((ShipControls)this.GetComponent (typeof(ShipControls))).add_energy_amount(-blastEnergyCost);
			((ShipControls)this.GetComponent (typeof(ShipControls))).add_energy_amount(-blastEnergyCost);

			Destroy(b1.gameObject,2);
			Destroy(b2.gameObject,2);


				} else {	

			// Heat scales with Time.deltaTime, which inside FixedUpdate is the fixed step. With a
			// 0.02 s step and default rates, each laser volley adds 0.001.
			heatup_cooldown();
			Bullet_Laser b1 = null; Bullet_Laser b2=null;
			
			((SoundManager)this.GetComponent (typeof(SoundManager))).play_shotLeft();
			((SoundManager)this.GetComponent (typeof(SoundManager))).play_shotRight();
			
			b1 = Instantiate(bulletTransform_Laser, s1, Quaternion.identity) as Bullet_Laser;
			b1.set_forward (shooter_body.forward);
			b1.set_velocity (bulletVelocity);
			
			b2 = Instantiate(bulletTransform_Laser, s2, Quaternion.identity) as Bullet_Laser; 
			b2.set_forward (shooter_body.forward);
			b2.set_velocity (bulletVelocity);

			Destroy(b1.gameObject,2);
			Destroy(b2.gameObject,2);
		}
	}

	public virtual void input_shoot(){
	if(((Move_Ship_Hover_Component)this.GetComponent (typeof(Move_Ship_Hover_Component))).isLockControls()==false && ((Move_Ship_Fly_Component)this.GetComponent (typeof(Move_Ship_Fly_Component))).isLockControls()==false)
		if(Input.GetAxis ("Fire1") != 0 && Time.realtimeSinceStartup-shot_timestamp>=shot_interval)
				{ spawn_shot(); shot_timestamp=Time.realtimeSinceStartup;}
	}

	public virtual void update_cooldown(){

		cooldown -= cooldown_decay*Time.deltaTime;
		cooldown = Mathf.Clamp (cooldown, 0, cooldown_max);

		// With cooldown_max 2, overheat starts at a heat of 1.6.
		if (cooldown >= cooldown_max*0.8f){ 
						launchNeedsEnergy = true;
						Debug.Log ("reached overheat...");
				}

		// Two thresholds give hysteresis: once overheated, firing stays blocked until heat drops
		// below cooldown_point, not just below 80%.
		if (launchNeedsEnergy==true && cooldown<cooldown_point){
						launchNeedsEnergy=false; 
						Debug.Log ("overheat recovered...");
				}
	}

	public virtual void heatup_cooldown(){
		cooldown += cooldown_heatrate*Time.deltaTime;
		cooldown = Mathf.Clamp (cooldown, 0, cooldown_max);
	}
}
