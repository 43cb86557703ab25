// Plain stand-in for Detonator, the third-party explosion effect: Explode() only says that its
// object exploded.
using UnityEngine;

public class Detonator : MonoBehaviour
{
	public virtual void Explode() { Debug.Log("explosion: " + gameObject.name + " exploded"); }
}
