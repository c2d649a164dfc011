using UnityEngine;

/// <summary>
/// A piece of track; its joint, when there is one, leads on to the next pieces.
/// </summary>
public class Track : MonoBehaviour
{
	public TrackJoint joint;
}
