using UnityEngine;

/// <summary>
/// While enabled, moves its object forward at speed units per second.
/// </summary>
public class Movement : MonoBehaviour
{
	public float speed = 5.0f;
	
	void Update()
	{
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
