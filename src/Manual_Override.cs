//NOTE: USES THE FIXED UPDATE VERSION OF THE CODE

using UnityEngine;
using System.Collections;

public class Manual_Override : MonoBehaviour {

		public float Speed = 0.1f;
		
		public virtual void Start () {	
				//Default Groups are set in beginning. Will need to move if changing track
				load_points();
				drawDebug = true;
		}
	
		// Update is called once per frame
		public virtual void Update () {

				// Only run if not navMesh mode
				if (!((NavMeshAgent)GetComponent(typeof (NavMeshAgent))).enabled)
				{
						// Update position
						transform.position = (Vector3)(Get_TrackBeadPosition() ?? transform.position);
						
						// Move curve time
						Move_curve_time(Speed);
				}
		}

		public virtual void FixedUpdate()
		{
				// Update segment
				Update_Current_Segment();	// for some reason was not working on update... this should update current segment and get_distToNextSegment
		}


		// TRIGGER ENTER
		// Changing modes based on where the ship is
		public Transform [] overrideTargetGroups;
		public Transform [] overrideStarts;
		public Transform [] overrideEnds;
		/// <summary>
		/// The colliders matched are the child transforms of each group. overrideStarts and
		/// overrideEnds are indexed in parallel with overrideTargetGroups, so they need at least as
		/// many entries.
		/// </summary>
		public virtual void OnTriggerEnter(Collider collider)
		{
				int i = 0;
				foreach (Transform overrideT in overrideTargetGroups)
				{
					
					foreach (Transform target_marker in overrideT)
					{
						if (collider.gameObject.transform == target_marker)
						{
							if (target_marker == overrideStarts[i])
							// This was the start of a boost sequence
							{
									// The segment and curve time are reset before switching
									// groups, so the bead starts at the new group's first segment.
									cur_segment = 0;
									curve_time = 0;
									cur_segment_group = i;      // Change track group to override
									((NavMeshAgent)GetComponent(typeof (NavMeshAgent))).enabled = false;
									print ("navmesh off");
							}
							else if (target_marker == overrideEnds[i])
							// This was the end of a boost sequence, return to navmesh mode
							{
									((NavMeshAgent)GetComponent(typeof (NavMeshAgent))).enabled = true;	
									print ("navmesh on");
							}
							
			  				// This leaves only the inner loop, so i still advances for the
			  				// remaining groups.
			  				break;
						}
			 		}
					
					++i; 	// iterate which track override we are on
			  }

		}


		// DEBUGGING STUFF
		private bool drawDebug;

		
		// LOAD POINTS
		// takes our transform inspector stuff, converts to vector3 then pushes to array	
		// This function is the same for both modes, BUT this updates track segment given override group
		ArrayList track_point_groups;	// an array of arrays
		/// <summary>
		/// Must run before Create_Segments and before any position lookup. Both index
		/// track_point_groups and track_segment_groups by the same group number.
		/// </summary>
		public virtual void load_points (){
				ArrayList track_point_group = null;
				// Point groups is an array of arrays
				track_point_groups = new ArrayList();

				foreach (Transform overrideT in overrideTargetGroups)
				{
					track_point_group = new ArrayList();

					// Points are taken in child order, so the hierarchy order defines the track.
					foreach (Transform track_mark in overrideT) {
							var track_position = track_mark.position;
							track_point_group.Add(track_position);
					}
					// Insert track point array into point groups
					track_point_groups.Add (track_point_group);
				}

			  // Make segments :-)
			  Create_Segments();
		}

		ArrayList track_segment_groups;	// an array of arrays
		public virtual void Create_Segments (){

				ArrayList track_segment_group = null;
				// Segment groups is an array of arrays
				track_segment_groups = new ArrayList();

				foreach (ArrayList pG in track_point_groups)
				{
					track_segment_group = new ArrayList();

		      // Segments share endpoints: points 0-1-2, then 2-3-4. Seven points give three
		      // segments. With six points, the last point is unused. Fewer than three points give
		      // an empty group.
		      for(var i = 0; i + 2 < pG.Count; i+=2){
		          track_segment_group.Add(new Track_Segment((Vector3)pG[i], (Vector3)pG[i+1], (Vector3)pG[i+2]));
		      }

					track_segment_groups.Add (track_segment_group);
				}
		}


		// GET POSITION
		//Updated the bezier instead
		
		private int cur_segment;
		private int cur_segment_group;

		private float curve_time;
		private BezierCurve seg_bezier;
		private float distToNextSegment;


		//Alternatively this returns an object, but I'm pretty sure it gets auto-casted to vector3
		public virtual object Get_TrackBeadPosition (){
		  return Get_SegmentPointAtTime();
		}


		//This is where the curve time is used to get the bezier curves position
		public virtual object Get_SegmentPointAtTime () {
		    ArrayList track_segments = (ArrayList)track_segment_groups[cur_segment_group];

		    // Returns null past the last segment, and Update then keeps the current position.
		    if(cur_segment >= track_segments.Count) return null;
		    
		    // make a call to bezier script to get the position on the bezier curve at curve_time
		    if (GetComponent (typeof(BezierCurve)))
				{
						Track_Segment segment = (Track_Segment)track_segments[cur_segment];
						// A single BezierCurve component is shared. Every lookup re-sets its
						// control points to the current segment.
						seg_bezier = (BezierCurve)GetComponent (typeof(BezierCurve));
				    seg_bezier.Bezier(segment.a, segment.b, segment.c);
				}
				else { print("Could not load Bezier"); return null; }
		    // Clamp because don't want more than 1.0
		    if(curve_time >= 1) curve_time = 1;

		    // Return position
		    return seg_bezier.atT(curve_time);
		}

		// MOVE CURVE TIME
		public virtual void Move_curve_time (float amount){

		    // Speed is added once per rendered frame, not scaled by deltaTime. The >= 1 clamp
		    // writes curve_time back to 1 so FixedUpdate can detect the segment end.
		    curve_time += amount;
		}

		public virtual void Update_Current_Segment (){
		    ArrayList track_segments = (ArrayList)track_segment_groups[cur_segment_group];
		    // If curve time is at 1 then move on to next segment
		    if(curve_time >= 1 && cur_segment + 1 < track_segments.Count){
		        // On the last segment, curve_time stays at 1, which holds the bead at that
		        // segment's end point.
		        curve_time = 0;
		        cur_segment ++;
		        Get_DistToNextSegment();		// updates this segment, so that we know the next segments length	
		    }
		}
		
		public virtual void Get_DistToNextSegment (){
		    // Uses the bezier script to determine length of segment
		    ArrayList track_segments = (ArrayList)track_segment_groups[cur_segment_group];
	
		    // Sets the next segment to be bezier
		    // if there is no next, then break function
		    if(cur_segment + 1 >= track_segments.Count) return;
		    
		    // https://docs.unity3d.com/ScriptReference/Component.GetComponent.html
				// Use cast not to break stuff
				if (GetComponent (typeof(BezierCurve)))
				{
						seg_bezier = (BezierCurve)GetComponent (typeof(BezierCurve));
						
		        Track_Segment segment = (Track_Segment)track_segments[cur_segment];
		        seg_bezier.Bezier(segment.a, segment.b, segment.c);
		    
		        // This leaves the shared BezierCurve set to the next segment. The distance is a
		        // straight line between the two segments' start points.
		        var thisInterpPos = seg_bezier.atT(0);
		        
		        
		        // Set the next segment to be bezier
		        seg_bezier = (BezierCurve)GetComponent (typeof  (BezierCurve));
		        Track_Segment nextSegment = (Track_Segment)track_segments[cur_segment+1];
		        seg_bezier.Bezier(nextSegment.a, nextSegment.b, nextSegment.c);
		
		        var nextInterpPos = seg_bezier.atT(0);
		        
		        // Distance between the two
		        distToNextSegment = Vector3.Distance(thisInterpPos, nextInterpPos);
		  	 } else print ("Could not load Bezier");
		}


		// DEBUG THINGS
		// https://forum.unity3d.com/threads/printing-arraylists.104976/
		public virtual void ddbg_Print_TrackPoints () {
		  
		    foreach (ArrayList a in track_point_groups) {

				    foreach (object pt in a) {
				        Debug.Log(pt);
				    }
				}
		}

		public virtual void ddbg_Print_TrackSegments () {
		    // i counts across all groups, not per group.
		    var i = 0;
		    foreach (ArrayList a in track_segment_groups) {

				    foreach (Track_Segment seg in a) {
				        Debug.Log("seg a" + i + ": " + seg.a);
				    		Debug.Log("seg b" + i + ": " + seg.b);
								Debug.Log("seg c" + i + ": " + seg.c);
								++i;
				    }
				}
		}

		// More debug things
		public virtual void ddbg_Draw_TrackSegments () {
		    Gizmos.color = Color.cyan;
		    foreach (ArrayList a in track_segment_groups) {
				    foreach (Track_Segment seg in a) {
				        Gizmos.DrawCube(seg.a, new Vector3(3,3,3));
				    		Gizmos.DrawCube(seg.c, new Vector3(3,3,3));
				    }
				}		
		}

		public virtual void Draw_Rails() {
		  foreach (ArrayList a in track_point_groups) {
		  		// Reads a[0] first, so each point group must be non-empty. Consecutive duplicate
		  		// points are skipped.
		  		var prevTPosg1 = (Vector3)a[0];
				    foreach (Vector3 p in a) {
				        if(p.x != prevTPosg1.x || p.y != prevTPosg1.y || p.z != prevTPosg1.z)
				        {
					        Debug.DrawLine(prevTPosg1,p, Color.green);
					        prevTPosg1 = p;
					      }
				    }
				}
		}

		public virtual void OnDrawGizmos () {
				// drawDebug is set only in Start, so nothing is drawn before the lists exist.
				if (drawDebug) {
		    		Draw_Rails();
		    	}
				if (drawDebug) {

						// Draw Marker points (sphere), currently red
						Vector3 prevTPos;
						foreach (ArrayList a in track_point_groups) {
								prevTPos = new Vector3(0,0,0);
								Gizmos.color = Color.red;
				    		foreach (Vector3 p in a) {
				        		if(p.x != prevTPos.x || p.y != prevTPos.y || p.z != prevTPos.z)
				        		{
					        			Gizmos.DrawSphere(p, 3);
					        			prevTPos = p;
					      		}	
				    		}
						}

		        // Assumes the current group has at least one segment.
		        var current = (Track_Segment)((ArrayList)track_segment_groups[cur_segment_group])[cur_segment];
		        var start = current.a;
		        var end = current.c;
		        Gizmos.color = Color.blue;
		        Gizmos.DrawSphere(start, 3);
		        Gizmos.DrawSphere(end, 3);
				}
    }

}
