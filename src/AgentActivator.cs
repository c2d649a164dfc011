/*
 * Enables or disables each registered agent's movement, traffic and animator components depending
 * on whether it lies within a zoom-scaled radius of the ground point under the screen centre.
 * LateUpdate recomputes that point and squared radius, and Update applies them on the following
 * frame.
 */
using UnityEngine;

public class AgentActivator : MonoBehaviour
{
	internal class Agent
	{
		public Transform transform;
		public Movement movement;
		public Animator animator;
		public TrafficAgent traffic;
	}
		
	public float radius = 100.0f;
	
	private Vector3 m_origin = Vector3.zero;
	
	private float sqrRadius;
	private System.Collections.Generic.List<Agent> m_agents = new System.Collections.Generic.List<Agent>();
	
	private CameraZoom m_zoom;
	
	void Start()
	{
		m_zoom = GetComponent<CameraZoom>();
	}
	
	void LateUpdate()
	{
		Ray ray = Camera.main.ViewportPointToRay( new Vector3( 0.5f, 0.5f, 0.0f ) );
		m_origin = MathUtil.PointOnRayAtHeight(ray, 0.0f);
		
		// The radius shrinks as zoom rises but never below a quarter: with radius 100 and zoom
		// 0.9, 1 - 0.9 = 0.1 is raised to 0.25, giving 25.
		float realRadius = radius * Mathf.Max( ( 1.0f - m_zoom.zoom ), 0.25f );
		sqrRadius = realRadius * realRadius;
	}
	
	void Update()
	{
		for(int i = 0; i < m_agents.Count; ++i)
		{
			Agent agent = m_agents[i];
			if( null == agent.transform )
			{
				// Destroyed agents are dropped, and i is stepped back so the next entry, now
				// shifted into this slot, is not skipped.
				m_agents.RemoveAt(i);
				--i;
				continue;
			}
			
			bool state = ( m_origin - agent.transform.position ).sqrMagnitude < sqrRadius;
			agent.movement.enabled = state;
			agent.traffic.enabled = state;
			
			if(agent.animator)
			{
				agent.animator.enabled = state;
			}
		}
	}
	
	public void RegisterAgent(GameObject obj)
	{
		Agent agent = new Agent();
			
		agent.transform = obj.transform;
		agent.animator = obj.GetComponentInChildren<Animator>();
		agent.movement = obj.GetComponentInChildren<Movement>();
		agent.traffic = obj.GetComponentInChildren<TrafficAgent>();
			
		m_agents.Add( agent );		
	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.blue;
		
		float realRadius = m_zoom ? radius * Mathf.Max( ( 1.0f - m_zoom.zoom ), 0.25f ) : radius;
		Gizmos.DrawWireSphere( m_origin, realRadius );
	}
}
