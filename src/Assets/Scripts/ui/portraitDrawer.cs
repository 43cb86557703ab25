/*
 * Instantiates a prefab in Start and forwards portrait calls to its InnerPortraitDrawer component,
 * so both methods need Start to have run first.
 */
using UnityEngine;

[System.Serializable]
public class PortraitDrawer : MonoBehaviour {
	public GameObject pdmPrefab;
	private InnerPortraitDrawer port;
	
	public void Start() {
		GameObject g = (GameObject)Instantiate(pdmPrefab, new Vector3(0,0,0), new Quaternion(0,0,0,1));
		port = g.GetComponent(typeof(InnerPortraitDrawer)) as InnerPortraitDrawer;
	}
	
	public void startPortrait(PortraitCategory category, RacerCategory racer, bool eternal) {
		port.startPortrait(category, racer, eternal);
	}
	
	public float getStaticLength() {
		return port.staticLength;
	}

}
