using UnityEngine;

/// <summary>
/// Reads the device's tilt each frame.
/// </summary>
public class Accelerometer : MonoBehaviour
{
	protected Vector3 m_tilt;
	
	public Vector3 tilt
	{
		get { return m_tilt; }
	}
	
	void Update()
	{
		m_tilt = Input.acceleration;
	}
}
