/// <summary>
/// Reads a text file of comma-separated points and maps them into world space around race_track. It
/// groups them into three-point segments that share their endpoints and evaluates a bead on the
/// current segment through a BezierCurve component on the same GameObject. Callers advance
/// curve_time through Move_curve_time, which scales the amount by the distance between this
/// segment's start and the next one's. FixedUpdate moves on to the next segment once curve_time
/// reaches 1. load_points and Create_Segments must run before any bead query.
/// </summary>
[System.Serializable]
public class Track_Rail : UnityEngine.MonoBehaviour
{
	private UnityScript.Lang.Array track_points;
	private UnityScript.Lang.Array track_segments;
	private int cur_segment;
	private float curve_time;
	private UnityEngine.Vector3 track_bead;
	public UnityEngine.Transform race_track;
	private BezierCurve seg_bezier;
	private float distToNextSegment;
	private bool isOnn;
	
	public  virtual  void load_points( string filepath )
	{
		string fullPath = "Assets/" + filepath;
		System.IO.StreamReader theReader = new System.IO.StreamReader(fullPath);
		string textstream = theReader.ReadToEnd();
		theReader.Close();
		// Empty lines are removed. Every other line needs three comma-separated numbers, or
		// float.Parse throws; it parses with the current culture.
		string[] lines = textstream.Split(new char[] {"\n"[0]}, System.StringSplitOptions.RemoveEmptyEntries);
		this.track_points = new UnityScript.Lang.Array();
		foreach( string l in lines )
		{
			string[] s = l.Split(","[0]);
			UnityEngine.Vector3 nPoint = new UnityEngine.Vector3(float.Parse(s[0]), float.Parse(s[1]), float.Parse(s[2]));
			float scaleForPhysics = 5f;
			// Worked example: (1,2,3) scales to (2.7,10,15), rotates 180 degrees about y to
			// (-2.7,10,-15), and has z negated to (-2.7,10,15). The net effect is that x is
			// negated and scaled by 2.7 while y and z are scaled by 5, before the race_track
			// offset is added.
			nPoint.Scale(new UnityEngine.Vector3(2.7f, scaleForPhysics, scaleForPhysics));
			nPoint = UnityEngine.Quaternion.AngleAxis(180, UnityEngine.Vector3.up) * nPoint;
			nPoint.z = nPoint.z * -1f;
			nPoint += this.race_track.position;
			this.track_points.Push(nPoint);
		}
		// isOnn gates OnDrawGizmos, which also needs the segments.
		this.isOnn = true;
	}
	
	public  virtual  void Draw_Rails()
	{
		// The line chain starts at the world origin, so the first line runs from the origin to the
		// first point; consecutive duplicate points are skipped.
		UnityEngine.Vector3 tempPoint = new UnityEngine.Vector3(0, 0, 0);
		foreach( UnityEngine.Vector3 p in this.track_points )
		{
			if ( !(p.x == tempPoint.x) || (!(p.y == tempPoint.y) || !(p.z == tempPoint.z)) )
			{
				UnityEngine.Debug.DrawLine(tempPoint, p, UnityEngine.Color.green);
				tempPoint = p;
			}
		}
	}
	
	public  virtual  void Create_Segments()
	{
		this.track_segments = new UnityScript.Lang.Array();
		int i = 0;
		// Segments share endpoints: (0,1,2), (2,3,4), and so on. Seven points give three segments.
		// Six points give two, and point 5 is not used.
		for( i = 0; (i + 2) < this.track_points.length; i += 2 )
		{
			this.track_segments.Push(new Track_Segment((UnityEngine.Vector3)this.track_points[i], (UnityEngine.Vector3)this.track_points[i + 1], (UnityEngine.Vector3)this.track_points[i + 2]));
		}
		// cur_segment is still 0 here, so this measures from segment 0 to segment 1.
		Get_DistToNextSegment();
	}
	
	public  virtual  void ddbg_Print_TrackPoints()
	{
		foreach( object pt in this.track_points )
		{
			UnityEngine.Debug.Log(pt);
		}
	}
	
	public  virtual  void ddbg_Print_TrackSegments()
	{
		int i = 0;
		foreach( Track_Segment seg in this.track_segments )
		{
			UnityEngine.Debug.Log("seg a" + i + ": " + seg.a);
			UnityEngine.Debug.Log("seg b" + i + ": " + seg.b);
			UnityEngine.Debug.Log("seg c" + i + ": " + seg.c);
			i++;
		}
	}
	
	public  virtual  void ddbg_Draw_TrackSegments()
	{
		UnityEngine.Gizmos.color = UnityEngine.Color.cyan;
		foreach( Track_Segment seg in this.track_segments )
		{
			UnityEngine.Gizmos.DrawCube(seg.a, new UnityEngine.Vector3(300, 300, 300));
			UnityEngine.Gizmos.DrawCube(seg.c, new UnityEngine.Vector3(300, 300, 300));
		}
	}
	
	public  virtual  object Get_SegmentPointAtTime()
	{
		object theBeadPosition;
		// A null result means cur_segment has run past the last segment.
		if ( this.cur_segment >= this.track_segments.length )
		{
			theBeadPosition = null;
		}
		else
		{
			// The shared curve is reset to the current segment on every call, because
			// Get_DistToNextSegment leaves it holding the next segment's points. seg_bezier is
			// assigned only there, which requires at least two segments.
			if ( (BezierCurve)this.seg_bezier.GetComponent(typeof(BezierCurve)) ) ((BezierCurve)this.seg_bezier.GetComponent(typeof(BezierCurve))).Bezier(((Track_Segment)this.track_segments[this.cur_segment]).a, ((Track_Segment)this.track_segments[this.cur_segment]).b, ((Track_Segment)this.track_segments[this.cur_segment]).c);
			// curve_time itself is capped at 1, so the bead rests at the segment end until
			// Update_Current_Segment advances. Any overshoot is lost, for example 1.03 becomes 1.
			if ( !(this.curve_time < 1f) )
			{
				this.curve_time = 1f;
			}
			theBeadPosition = this.seg_bezier.atT(this.curve_time);
		}
		return theBeadPosition;
	}
	
	public  virtual  void Get_DistToNextSegment()
	{
		// On the last segment the previous distance is kept.
		if ( (this.cur_segment + 1) >= this.track_segments.length ) return ;
		if ( (BezierCurve)this.GetComponent(typeof(BezierCurve)) )
		{
			this.seg_bezier = (this.GetComponent(typeof(BezierCurve)) as BezierCurve);
			this.seg_bezier.Bezier(((Track_Segment)this.track_segments[this.cur_segment]).a, ((Track_Segment)this.track_segments[this.cur_segment]).b, ((Track_Segment)this.track_segments[this.cur_segment]).c);
			UnityEngine.Vector3 thisInterpPos = this.seg_bezier.atT(0);
			this.seg_bezier = (this.GetComponent(typeof(BezierCurve)) as BezierCurve);
			this.seg_bezier.Bezier(((Track_Segment)this.track_segments[this.cur_segment + 1]).a, ((Track_Segment)this.track_segments[this.cur_segment + 1]).b, ((Track_Segment)this.track_segments[this.cur_segment + 1]).c);
			UnityEngine.Vector3 nextInterpPos = this.seg_bezier.atT(0);
			// The distance is straight-line, measured between the t=0 points of the current and
			// next curves.
			this.distToNextSegment = UnityEngine.Vector3.Distance(thisInterpPos, nextInterpPos);
		}
	}
	
	public  virtual  void Move_curve_time( float amount )
	{
		// An amount of 0.5 over a distance of 100 adds 0.005. A zero distance makes this Infinity,
		// or NaN when the amount is also zero; either is capped to 1 on the next bead query.
		this.curve_time += amount / this.distToNextSegment;
	}
	
	public  virtual  void Update_Current_Segment()
	{
		// The reset to 0 drops any overshoot. On the last segment curve_time just stays capped at
		// 1.
		if ( !(this.curve_time < 1f) && (this.cur_segment + 1) < this.track_segments.length )
		{
			this.curve_time = 0;
			this.cur_segment++;
			Get_DistToNextSegment();
		}
	}
	
	public  virtual  object Get_TrackBeadPosition()
	{
		return Get_SegmentPointAtTime();
	}
	
	public virtual void FixedUpdate()
	{
		Update_Current_Segment();
		Draw_Rails();
	}
	
	public  virtual  void OnDrawGizmos()
	{
		if ( this.isOnn )
		{
			UnityEngine.Vector3 tmpPoint = new UnityEngine.Vector3(0, 0, 0);
			UnityEngine.Gizmos.color = UnityEngine.Color.red;
			foreach( UnityEngine.Vector3 p in this.track_points )
			{
				if ( !(p.x == tmpPoint.x) || (!(p.y == tmpPoint.y) || !(p.z == tmpPoint.z)) )
				{
					UnityEngine.Gizmos.DrawSphere(p, 300);
					tmpPoint = p;
				}
			}
			ddbg_Draw_TrackSegments();
			// Indexes track_segments directly, so this requires Create_Segments to have run and
			// cur_segment to be in range.
			Track_Segment bezierSegment = (Track_Segment)this.track_segments[this.cur_segment];
			UnityEngine.Vector3 curSegmentPoint1 = bezierSegment.a;
			UnityEngine.Vector3 curSegmentPoint3 = bezierSegment.c;
			UnityEngine.Gizmos.color = UnityEngine.Color.blue;
			UnityEngine.Gizmos.DrawSphere(curSegmentPoint1, 300);
			UnityEngine.Gizmos.DrawSphere(curSegmentPoint3, 300);
			UnityEngine.Gizmos.color = UnityEngine.Color.yellow;
			// The unboxing cast needs a non-null bead, that is, a current segment that exists.
			UnityEngine.Vector3 theBeadPosition = (UnityEngine.Vector3)Get_TrackBeadPosition();
			UnityEngine.Gizmos.DrawCube(theBeadPosition, new UnityEngine.Vector3(300, 300, 300));
		}
	}
}
