using UnityEngine;

/// <summary>
/// How far the camera is zoomed in: 0 is fully out, 1 fully in.
/// </summary>
public class CameraZoom : MonoBehaviour
{
	[Range(0, 1)]
	public float zoom;
}
