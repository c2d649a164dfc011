using UnityEngine;

/// <summary>
/// Base of the on-screen joysticks: the stick's position, -1 to 1 on each axis.
/// </summary>
public class Joysticks : MonoBehaviour
{
	protected Vector2 m_position;
	
	public Vector2 position
	{
		get { return m_position; }
	}
}
