using UnityEngine;

/// <summary>
/// While enabled, moves its object at speed units per second: along the arcs of its Runner's track
/// when it has a Runner, else forward. Past the last arc the Runner goes on through the track's joint,
/// taking the branch its directionWeight picks (the first one there is when that slot is empty); with
/// no joint the Runner is left without a track and stops.
/// </summary>
public class Movement : MonoBehaviour
{
	public float speed = 5.0f;
	
	private Runner m_runner;
	private Track m_track;
	private int m_arc;
	
	void Awake()
	{
		m_runner = GetComponent<Runner>();
	}
	
	void Update()
	{
		float step = speed * Time.deltaTime;
		if(m_runner == null)
		{
			transform.position += transform.forward * step;
			return;
		}
		
		while(step > 0.0f && m_runner.track is ArcTrack)
		{
			ArcTrack track = (ArcTrack)m_runner.track;
			if(track != m_track)
			{
				m_track = track;
				m_arc = 0;
			}
			
			Vector3 target = track.arcs[m_arc].position;
			float distance = Vector3.Distance(transform.position, target);
			transform.LookAt(target);
			if(distance > step)
			{
				transform.position += (target - transform.position) * (step / distance);
				return;
			}
			
			transform.position = target;
			step -= distance;
			if(++m_arc >= track.arcs.Length)
			{
				m_runner.track = NextTrack(track);
				m_track = null;
			}
		}
	}
	
	Track NextTrack(Track track)
	{
		if(track.joint == null) return null;
		
		Track[] connections = track.joint.connections;
		int slot = m_runner.directionWeight + 1;
		if(slot >= 0 && slot < connections.Length && connections[slot] != null) return connections[slot];
		return System.Array.Find(connections, connection => connection != null);
	}
}
