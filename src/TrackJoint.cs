using UnityEngine;

/// <summary>
/// Where tracks branch: slot i leads in direction i - 1 (left, straight on, right); empty slots
/// lead nowhere.
/// </summary>
public class TrackJoint : MonoBehaviour
{
	public Track[] connections;
}
