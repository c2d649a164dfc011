using UnityEngine;

/// <summary>
/// The player's boat: while input is enabled, the horizontal input turns it and the engine pushes it
/// forward.
/// </summary>
public class PhysicsBoat : PhysicsVehicleBase
{
	public float turnSpeed = 60.0f; // degrees per second at full input
	
	private bool m_inputEnabled = true;
	private InputManager m_input;
	
	public bool InputEnable
	{
		get { return m_inputEnabled; }
		set { m_inputEnabled = value; }
	}
	
	void Awake()
	{
		m_input = GetComponent<InputManager>();
	}
	
	void FixedUpdate()
	{
		if(!m_inputEnabled || m_input == null) return;
		
		transform.Rotate(Vector3.up, m_input.GetHorizontalInput() * turnSpeed * Time.fixedDeltaTime);
		rigidbody.AddForce(transform.forward * rigidbody.mass * enginePower * forceMultiplier * Time.fixedDeltaTime);
	}
}
