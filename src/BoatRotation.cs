using UnityEngine;

/// <summary>
/// Marks the rival's boat body; the race turns it off at the end.
/// </summary>
public class BoatRotation : MonoBehaviour
{
}
