using UnityEngine;

/// <summary>
/// A track laid along its arcs, in order.
/// </summary>
public class ArcTrack : Track
{
	public Transform[] arcs;
}
