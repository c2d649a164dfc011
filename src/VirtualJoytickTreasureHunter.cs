using UnityEngine;

/// <summary>
/// Virtual joystick
/// </summary>
public class VirtualJoytickTreasureHunter : Joysticks
{
	public bool dragging; // Let know the HUD that the user is sliding

	public float threshold = 0.2f;
	public float deadzone = 0.2f;
	public float sensitivity = 1.0f;
	public float range = 16;
	public float angle = 30;
	public float acceleration = 10;
	public float maxRotation = 45;
	
	private Runner m_runner;
	
	void Awake()
	{
		m_runner = GetComponent<Runner>();	
	}
	
	void Update()
	{
		Vector2 screenMove = Vector2.zero;
	
		// check for input and perform conversion if required
		if (Input.GetMouseButton(0))
		{
			m_position = Input.mousePosition;
						
			// A press only picks a side: the right half gives (1,1), the left half (-1,-1), and no
			// press gives zero.
			if (m_position.x > Screen.width * .5f)
			{
				m_position = Vector2.one;
			}
			else
			{
				m_position = Vector2.one * -1;
			}
		}
		else
		{
			m_position = Vector2.zero;
		}
	}
}
