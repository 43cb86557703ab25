using UnityEngine;

// the health of a box or package that the bullets damage
public class ObjectHealthManager : MonoBehaviour {
	public int health = 10;

	public virtual void DamageHealth(int damage) {
		health -= damage;
		if (health > 0) return;

		// destroyed: counts toward Major Lazer, and for the tutorial's package stage
		ScoreManager[] asm = UnityEngine.Object.FindObjectsOfType(typeof(ScoreManager)) as ScoreManager[];
		foreach (ScoreManager sm in asm) {
			sm.add_playerPewPew();
		}
		TutorialManager[] atm = UnityEngine.Object.FindObjectsOfType(typeof(TutorialManager)) as TutorialManager[];
		foreach (TutorialManager tm in atm) {
			tm.didDestroyObject_S9 = true;
		}
		Destroy(gameObject);
	}
}
