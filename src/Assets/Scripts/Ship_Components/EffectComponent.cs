using UnityEngine;

// the ship's effects: boost, shield, energy pickups and pickup score
[System.Serializable]
public class EffectComponent : MonoBehaviour {

	public EffectState estate = EffectState.NORMAL;
	public float shieldLength = 1.5f;
	private float shieldTimer = 0;

	public virtual void effect_do_boost() {
		Move_Ship_Hover_Component hover = (Move_Ship_Hover_Component)GetComponent(typeof(Move_Ship_Hover_Component));
		// only a ship in the normal state starts a boost; a shield stays up until it ends
		if (estate == EffectState.NORMAL) {
			estate = EffectState.BOOST;
			((SoundManager)GetComponent(typeof(SoundManager))).play_boostStart();
		}
		hover.boostValue = Mathf.Min(1, hover.boostValue + hover.boostRate * Time.deltaTime);
		hover.decrementEnergy_Boost();
		hover.setBarMax_Boost();
	}

	public virtual void end_boost() {
		Move_Ship_Hover_Component hover = (Move_Ship_Hover_Component)GetComponent(typeof(Move_Ship_Hover_Component));
		if (estate == EffectState.BOOST) {
			estate = EffectState.NORMAL;
			((SoundManager)GetComponent(typeof(SoundManager))).play_boostEnd();
		}
		// on a dry tank the boost ends at once
		if (hover.energy_amount <= 0) hover.boostValue = 0;
		else hover.boostValue = Mathf.Max(0, hover.boostValue - hover.boostRate * Time.deltaTime);
		if (hover.boostValue == 0) hover.setBarMax_Normal();
	}

	public virtual void effect_start_shield() {
		estate = EffectState.SHIELD;
		shieldTimer = shieldLength;
	}

	public virtual void FixedUpdate() {
		if (estate != EffectState.SHIELD) return;
		// the shield drains the current move component's energy until it is gone or the time is up
		ShipControls ship = (ShipControls)GetComponent(typeof(ShipControls));
		if (ship.move_mode == emove_mode.HOVER) ((Move_Ship_Hover_Component)GetComponent(typeof(Move_Ship_Hover_Component))).decrementEnergy_Shield();
		else ((Move_Ship_Fly_Component)GetComponent(typeof(Move_Ship_Fly_Component))).decrementEnergy_Shield();
		shieldTimer -= Time.deltaTime;
		if (ship.get_energy_amount() <= 0 || shieldTimer <= 0) estate = EffectState.NORMAL;
	}

	public virtual void effect_pickup_energy() {
		if (((ShipControls)GetComponent(typeof(ShipControls))).move_mode == emove_mode.HOVER) ((Move_Ship_Hover_Component)GetComponent(typeof(Move_Ship_Hover_Component))).setEnergy_full();
		else ((Move_Ship_Fly_Component)GetComponent(typeof(Move_Ship_Fly_Component))).setEnergy_full();
	}

	public virtual void givePlayerScore(float val) {
		((ScoreManager)GetComponent(typeof(ScoreManager))).add_score_lap(val);
	}
}
