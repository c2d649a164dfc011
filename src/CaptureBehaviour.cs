using UnityEngine;

/// <summary>
/// On the player: the rival (the scene's Runner) coming within captureDistance ends the race as won.
/// </summary>
public class CaptureBehaviour : MonoBehaviour
{
	public float captureDistance = 5.0f;
	
	private Runner m_rival;
	
	void Start()
	{
		m_rival = FindObjectOfType<Runner>();
	}
	
	void Update()
	{
		if(m_rival && Vector3.Distance(transform.position, m_rival.transform.position) < captureDistance)
		{
			FindObjectOfType<MinigameController>().EndGame(true);
		}
	}
}
