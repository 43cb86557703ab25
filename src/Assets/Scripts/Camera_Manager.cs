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

	// 0: the hover camera, 1: the fly camera
	public virtual void SelectCamera (int id)
	{
		hover_cam.camera.enabled = (id == 0);
		fly_cam.camera.enabled = (id == 1);
	}
}
