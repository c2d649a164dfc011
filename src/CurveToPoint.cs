using UnityEngine;

/// <summary>
/// A projectile's launch: the velocity that carries it from one point to another when fired at an
/// angle above the ground, with gravity pulling along the up axis.
/// </summary>
public class CurveToPoint
{
	public enum Axis { x, y, z }
	
	public Vector3 velocity;
	public Vector3 gravity;
	public Vector3 target;
	
	/// <summary>
	/// upSign 1 makes the axis point up, -1 down. The speed solves d·tan(angle) − h = g·d² / (2·v²·cos²(angle))
	/// for ground distance d and height h.
	/// </summary>
	public static CurveToPoint ComputeTrajectory(Vector3 from, Vector3 to, float angle, float gravity, int upSign, Axis axis)
	{
		Vector3 up = (axis == Axis.x ? Vector3.right : axis == Axis.y ? Vector3.up : Vector3.forward) * upSign;
		Vector3 delta = to - from;
		float height = Vector3.Dot(delta, up);
		Vector3 ground = delta - up * height;
		float distance = ground.magnitude;
		float radians = angle * Mathf.Deg2Rad;
		float cos = Mathf.Cos(radians);
		float speed = Mathf.Sqrt(gravity * distance * distance / (2.0f * cos * cos * (distance * Mathf.Tan(radians) - height)));
		
		CurveToPoint curve = new CurveToPoint();
		curve.velocity = ground.normalized * speed * cos + up * speed * Mathf.Sin(radians);
		curve.gravity = up * -gravity;
		curve.target = to;
		return curve;
	}
}
