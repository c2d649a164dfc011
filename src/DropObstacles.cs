using UnityEngine;

/// <summary>
/// Flies its obstacle along the Trajectory, once Run, until it lands at the target.
/// </summary>
public class DropObstacles : MonoBehaviour
{
	public CurveToPoint Trajectory;
	
	private Vector3 m_velocity;
	private bool m_flying;
	
	public void Run()
	{
		m_velocity = Trajectory.velocity;
		m_flying = true;
	}
	
	void Update()
	{
		if(!m_flying) return;
		
		m_velocity += Trajectory.gravity * Time.deltaTime;
		transform.position += m_velocity * Time.deltaTime;
		
		// Landed once it falls past the target's height.
		Vector3 down = Trajectory.gravity.normalized;
		if(Vector3.Dot(m_velocity, down) > 0.0f && Vector3.Dot(transform.position - Trajectory.target, down) >= 0.0f)
		{
			transform.position = Trajectory.target;
			m_flying = false;
		}
	}
}
