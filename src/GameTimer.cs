using UnityEngine;

/// <summary>
/// Counts the seconds since the game started; "StartTimer" restarts it from zero and "StopTimer"
/// stops it.
/// </summary>
public class GameTimer : MonoBehaviour
{
	private bool m_running = true;
	
	public float elapsed { get; private set; }
	
	public int elapsedMilliseconds
	{
		get { return (int)(elapsed * 1000.0f); }
	}
	
	void StartTimer()
	{
		elapsed = 0.0f;
		m_running = true;
	}
	
	void StopTimer()
	{
		m_running = false;
	}
	
	void Update()
	{
		if(m_running) elapsed += Time.deltaTime;
	}
}
