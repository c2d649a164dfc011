using UnityEngine;

/// <summary>
/// A racing lane's place in the chain of tracks and its width, set by TrackParser.
/// </summary>
public class RacerLaneProperties : MonoBehaviour
{
	public float width;
	public int index;
}
