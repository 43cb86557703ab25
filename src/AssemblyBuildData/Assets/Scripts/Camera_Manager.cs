using UnityEngine;

[System.Serializable]
public partial class Camera_Manager : MonoBehaviour
{	
	public shipCamera_fly fly_cam;
	public shipCamera_hover hover_cam;
	
	void Awake ()
	{
		//turn on fly cam to start
		SelectCamera (0);
	}
}
