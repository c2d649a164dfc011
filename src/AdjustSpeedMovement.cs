using UnityEngine;

/// <summary>
/// OnBoost raises its object's Movement speed by boostMultiplier for boostDuration seconds; then it
/// falls back to the normal speed.
/// </summary>
public class AdjustSpeedMovement : MonoBehaviour
{
	public float boostMultiplier = 1.5f;
	public float boostDuration = 2.0f;
	
	private Movement m_movement;
	private float m_normalSpeed;
	private float m_boostEnd;
	
	void Awake()
	{
		m_movement = GetComponent<Movement>();
		m_normalSpeed = m_movement.speed;
	}
	
	public void OnBoost()
	{
		m_movement.speed = m_normalSpeed * boostMultiplier;
		m_boostEnd = Time.time + boostDuration;
	}
	
	void Update()
	{
		if(Time.time >= m_boostEnd) m_movement.speed = m_normalSpeed;
	}
}
