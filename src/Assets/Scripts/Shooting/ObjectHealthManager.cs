using UnityEngine;

// the health of a box or package that the bullets damage
public class ObjectHealthManager : MonoBehaviour {
	public int health = 10;
	public GameObject energyPrefab;
	public float timeRespawn = 10f;
	private int health_full;
	private float timestamp_destroyed = -1;

	public virtual void Start() {
		health_full = health;
	}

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
		// leaves an energy unit where it was, and hides until it comes back
		Instantiate(energyPrefab, transform.position, transform.rotation);
		gameObject.renderer.enabled = false;
		gameObject.collider.enabled = false;
		timestamp_destroyed = Time.realtimeSinceStartup;
	}

	public virtual void Update() {
		if (timestamp_destroyed < 0 || (Time.realtimeSinceStartup - timestamp_destroyed) <= timeRespawn) return;
		timestamp_destroyed = -1;
		health = health_full;
		gameObject.renderer.enabled = true;
		gameObject.collider.enabled = true;
	}
}
