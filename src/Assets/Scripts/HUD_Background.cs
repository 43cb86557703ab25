using UnityEngine;

/// <summary>
/// Empty placeholder behaviour; Start and Update do nothing.
/// </summary>
[System.Serializable]
public class HUD_Background : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
