using UnityEngine;

/// <summary>
/// The player's input, summed from the keyboard axes (while this object's
/// PhysicsVehicleKeyboardInput is enabled), the scene's joystick and the accelerometer's tilt.
/// </summary>
public class InputManager : MonoBehaviour
{
	private PhysicsVehicleKeyboardInput m_keyboard;
	private Joysticks m_joystick;
	private Accelerometer m_accelerometer;
	
	void Awake()
	{
		m_keyboard = GetComponent<PhysicsVehicleKeyboardInput>();
		m_joystick = FindObjectOfType<Joysticks>();
		m_accelerometer = FindObjectOfType<Accelerometer>();
	}
	
	bool KeyboardEnabled
	{
		get { return m_keyboard && m_keyboard.enabled; }
	}
	
	public float GetHorizontalInput()
	{
		return (KeyboardEnabled ? Input.GetAxis("Horizontal") : 0.0f) + (m_joystick ? m_joystick.position.x : 0.0f) + (m_accelerometer ? m_accelerometer.tilt.x : 0.0f);
	}
	
	public float GetVerticalInput()
	{
		return (KeyboardEnabled ? Input.GetAxis("Vertical") : 0.0f) + (m_joystick ? m_joystick.position.y : 0.0f) + (m_accelerometer ? m_accelerometer.tilt.y : 0.0f);
	}
	
	public bool GetKeyDown(KeyCode key)
	{
		return KeyboardEnabled && Input.GetKeyDown(key);
	}
}
