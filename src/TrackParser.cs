using UnityEngine;

[RequireComponent(typeof(ArcTrack))]
public class TrackParser : MonoBehaviour {
	
	/// <summary>
	/// count is never reset, so indices keep increasing if TraverseArcTrack is called again.
	/// </summary>
	int lane, count;
	
	float width = 10.0f; // sets sthe width of the track / or "lanes"
	
	void Awake()
	{	
		// gets the arc track compoment to start the searching process
		TraverseArcTrack(GetComponent<ArcTrack>());
	}
	
	// walks through the connected tracks and adds lane properties to each of them
	public void TraverseArcTrack(ArcTrack root)
	{
		if(root == null)
		{
			return;
		}
		
		ArcTrack iter = root;
		ArcTrack previous; // a joint with no connection leaves iter where it was, which ends the walk
		
		if(iter != null)
		{
			do
			{
				previous = iter;
				if(iter != null && iter.joint != null && iter.joint.connections.Length > 0)
				{
					for(int i=0; i<iter.joint.connections.Length; i++)
					{
						if(iter.joint.connections[i] != null)
						{
							// adds alterable properties - used for changning the flow of the "stream" of the game at run time ( boats ) or the lanes ( for racing based mini games )
							RacerLaneProperties properties = iter.arcs[0].gameObject.AddComponent<RacerLaneProperties>();
							// Lane width is the distance between the two track origins, not the
							// field width.
							properties.width = Vector3.Distance(iter.transform.position, iter.joint.connections[i].transform.position);
							properties.index = count;
							count++;
							
							// moves on to the connected track
							iter = iter.joint.connections[i] as ArcTrack;
							
							// The last track has no onward joint, so its width is measured from
							// its own origin to its last arc.
							if(iter.joint == null)
							{
								// adds alterable properties - used for changning the flow of the "stream" of the game at run time ( boats ) or the lanes ( for racing based mini games )
								properties = iter.arcs[0].gameObject.AddComponent<RacerLaneProperties>();
								properties.width = Vector3.Distance(iter.transform.position, iter.arcs[iter.arcs.Length-1].transform.position);
								properties.index = count;
								count++;
							}
							
							break;
						}
					}
				}
			}
			while(iter.joint != null && root != iter && previous != iter);
		}
	}
}
