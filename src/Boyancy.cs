using UnityEngine;

/// <summary>
/// While enabled, a body that falls under gravity floats at the water's height.
/// </summary>
public class Boyancy : MonoBehaviour
{
	public float waterHeight = 0.0f;
	
	void FixedUpdate()
	{
		Rigidbody body = rigidbody;
		Vector3 position = transform.position;
		if(!body.useGravity || position.y > waterHeight) return;
		
		// The water holds the body up against gravity.
		transform.position = new Vector3(position.x, waterHeight, position.z);
		body.velocity = new Vector3(body.velocity.x, Mathf.Max(body.velocity.y, 0.0f), body.velocity.z);
		body.AddForce(-Physics.gravity * body.mass);
	}
}
