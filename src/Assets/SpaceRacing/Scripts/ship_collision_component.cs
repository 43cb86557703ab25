/// <summary>
/// Classifies which side of the ship a collision struck and passes that side to the movement
/// component for the current mode. handle_CollisionEvent skips contacts tagged "Player" and reacts
/// only to "obstruction_stopper". For those, it records a bump on the player's ScoreManager,
/// classifies the hit, and starts an angry portrait. ship_mode, set through setMode_Hover or
/// setMode_Fly, selects whose axes are used for the test and whose setHitCoolDown receives the
/// result.
/// </summary>
[System.Serializable]
public class ship_collision_component : UnityEngine.MonoBehaviour
{
	public emove_mode ship_mode;
	public UnityEngine.Transform player;
	private ShipControls shipControlsComponent;
	
	public virtual void Awake()
	{
		do_init_components();
	}
	
	public virtual void do_init_components()
	{
		shipControlsComponent = (ShipControls)(this.gameObject.GetComponent(typeof(ShipControls)));
	}
	
	public virtual void setMode_Hover()
	{
		ship_mode = emove_mode.HOVER;
	}
	
	public virtual void setMode_Fly()
	{
		ship_mode = emove_mode.FLY;
	}
	
	public  virtual  void stop_rock_leftright(UnityEngine.Collision collision)
	{
		// Only the first contact point is considered.
		UnityEngine.Vector3 normal = collision.contacts[0].normal;
		ehitObstructionSource side = default(ehitObstructionSource);
		if ( ship_mode == emove_mode.HOVER )
		{
			// 0.7071 is about cos 45°, so FRONT means the negated normal is within 45° of forward,
			// and BACK within 45° of backward. The last two tests split what remains by the sign
			// of the dot product with the right axis. For example, with forward along z and right
			// along x, (0.6,0,0.8) gives FRONT and (0.8,0,0.6) gives RIGHT.
			if ( !(UnityEngine.Vector3.Dot(-normal, ((Move_Ship_Hover_Component)this.GetComponent(typeof(Move_Ship_Hover_Component))).transform.forward) < 0.7071f) ) side = ehitObstructionSource.FRONT;
			else if ( !(UnityEngine.Vector3.Dot(-normal, -((Move_Ship_Hover_Component)this.GetComponent(typeof(Move_Ship_Hover_Component))).transform.forward) < 0.7071f) ) side = ehitObstructionSource.BACK;
			else if ( !(UnityEngine.Vector3.Dot(-normal, ((Move_Ship_Hover_Component)this.GetComponent(typeof(Move_Ship_Hover_Component))).transform.right) < 0) ) side = ehitObstructionSource.RIGHT;
			else if ( !(UnityEngine.Vector3.Dot(-normal, -((Move_Ship_Hover_Component)this.GetComponent(typeof(Move_Ship_Hover_Component))).transform.right) < 0) ) side = ehitObstructionSource.LEFT;
		}
		else
		{
			// Same test as the hover branch, using the fly component's axes.
			if ( !(UnityEngine.Vector3.Dot(-normal, ((Move_Ship_Fly_Component)this.GetComponent(typeof(Move_Ship_Fly_Component))).transform.forward) < 0.7071f) ) side = ehitObstructionSource.FRONT;
			else if ( !(UnityEngine.Vector3.Dot(-normal, -((Move_Ship_Fly_Component)this.GetComponent(typeof(Move_Ship_Fly_Component))).transform.forward) < 0.7071f) ) side = ehitObstructionSource.BACK;
			else if ( !(UnityEngine.Vector3.Dot(-normal, ((Move_Ship_Fly_Component)this.GetComponent(typeof(Move_Ship_Fly_Component))).transform.right) < 0) ) side = ehitObstructionSource.RIGHT;
			else if ( !(UnityEngine.Vector3.Dot(-normal, -((Move_Ship_Fly_Component)this.GetComponent(typeof(Move_Ship_Fly_Component))).transform.right) < 0) ) side = ehitObstructionSource.LEFT;
		}
		
		// The side goes to the component of the current mode, which matches the axes used above.
		if ( ship_mode == emove_mode.HOVER ) ((Move_Ship_Hover_Component)this.GetComponent(typeof(Move_Ship_Hover_Component))).setHitCoolDown(side);
		else ((Move_Ship_Fly_Component)this.GetComponent(typeof(Move_Ship_Fly_Component))).setHitCoolDown(side);
	}
	
	public  virtual  void handle_CollisionEvent(UnityEngine.Collision collision)
	{
		if ( collision.collider.gameObject.tag == "Player" ) return ;
		// Tags other than these two cause no reaction.
		if ( collision.collider.gameObject.tag == "obstruction_stopper" )
		{
			((ScoreManager)player.GetComponent(typeof(ScoreManager))).add_playerBump();
			stop_rock_leftright(collision);
			((PortraitDrawer)player.GetComponent(typeof(PortraitDrawer))).startPortrait(PortraitCategory.ANGRY, RacerCategory.PLAYER, false);
		}
	}
}
