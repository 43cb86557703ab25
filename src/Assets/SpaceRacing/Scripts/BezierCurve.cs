/// <summary>
/// Holds three control points set by Bezier, and atT evaluates the quadratic Bézier curve through
/// them. atT(0) gives p0 and atT(1) gives p2, while atT(0.5) gives 0.25·p0 + 0.5·p1 + 0.25·p2.
/// </summary>
[System.Serializable]
public class BezierCurve : UnityEngine.MonoBehaviour
{
	private UnityEngine.Vector3 p0;
	private UnityEngine.Vector3 p1;
	private UnityEngine.Vector3 p2;
	
	public  virtual  void Bezier(UnityEngine.Vector3 v0, UnityEngine.Vector3 v1, UnityEngine.Vector3 v2)
	{
		p0 = v0;
		p1 = v1;
		p2 = v2;
	}
	
	public  virtual  UnityEngine.Vector3 atT( float t )
	{
		float tt = t*t;
		float u = 1.0f-t;
		float uu = u*u;
		float x = uu * p0.x + 2 * u * t * p1.x + tt * p2.x;
		float y = uu * p0.y + 2 * u * t * p1.y + tt * p2.y;
		float z = uu * p0.z + 2 * u * t * p1.z + tt * p2.z;
		UnityEngine.Vector3 interp = new UnityEngine.Vector3( x, y, z );
		return(interp);
	}
}
