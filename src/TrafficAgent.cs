using UnityEngine;

/// <summary>
/// Registers its object with the scene's AgentActivator, which then turns it on and off by distance.
/// </summary>
public class TrafficAgent : MonoBehaviour
{
	void Start()
	{
		AgentActivator activator = FindObjectOfType<AgentActivator>();
		if(activator) activator.RegisterAgent(gameObject);
	}
}
