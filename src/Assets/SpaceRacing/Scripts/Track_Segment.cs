/// <summary>
/// Groups three Vector3 points into one serializable value, with the constructor filling a, b, c in
/// argument order.
/// </summary>
[System.Serializable]
public class Track_Segment
{
	public UnityEngine.Vector3 a;
	public UnityEngine.Vector3 b;
	public UnityEngine.Vector3 c;
	
	public Track_Segment( UnityEngine.Vector3 p1, UnityEngine.Vector3 p2, UnityEngine.Vector3 p3 )
	{
		a = p1;
		b = p2;
		c = p3;
	}
}
