using UnityEngine;

/// <summary>
/// Rides a track; Movement follows it. At the track's end, directionWeight picks the joint's branch:
/// -1, 0 or +1.
/// </summary>
public class Runner : MonoBehaviour
{
	public Track track;
	public int directionWeight;
}
