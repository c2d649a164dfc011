using UnityEngine;

/// <summary>
/// Small geometry helpers shared by the city and the minigames.
/// </summary>
public static class MathUtil
{
	// Where the ray crosses the given height.
	public static Vector3 PointOnRayAtHeight(Ray ray, float height)
	{
		float distance = (height - ray.origin.y) / ray.direction.y;
		return ray.origin + ray.direction * distance;
	}
	
	// True when the point is in front of the main camera and inside its view.
	public static bool IsInViewport(Vector3 point)
	{
		Vector3 viewport = Camera.main.WorldToViewportPoint(point);
		return viewport.z > 0.0f && viewport.x >= 0.0f && viewport.x <= 1.0f && viewport.y >= 0.0f && viewport.y <= 1.0f;
	}
}
