using UnityEngine;

/// <summary>
/// Where a boat stands in the race, worked out each frame: the lane index of the track it is on (its
/// Runner's, else the track with the arc nearest to it) and its distance from that track's origin.
/// </summary>
public class BoatStandings : MonoBehaviour
{
	private Runner m_runner;
	
	public int IndexTrack { get; private set; }
	public float Distance { get; private set; }
	
	void Awake()
	{
		m_runner = GetComponent<Runner>();
	}
	
	void Update()
	{
		Track track = m_runner != null ? m_runner.track : null;
		if(track == null)
		{
			float nearest = float.MaxValue;
			foreach(ArcTrack candidate in FindObjectsOfType(typeof(ArcTrack)))
			{
				foreach(Transform arc in candidate.arcs)
				{
					float distance = Vector3.Distance(transform.position, arc.position);
					if(distance < nearest)
					{
						nearest = distance;
						track = candidate;
					}
				}
			}
		}
		if(track == null) return;
		
		// TrackParser puts the lane on the track's first arc.
		RacerLaneProperties lane = track.GetComponentInChildren<RacerLaneProperties>();
		if(lane != null) IndexTrack = lane.index;
		Distance = Vector3.Distance(transform.position, track.transform.position);
	}
}
