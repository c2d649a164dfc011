/*
 * Counts elapsed seconds upward and each frame hands the remaining fraction of airTime to the
 * on-screen meter; each air pickup, announced through Messenger, takes extraTime off the count.
 */
using UnityEngine;

public class AirMeter : MonoBehaviour {
	private float m_time;
	private bool m_started;
	private AirMeterUI m_ui;
	
	public float airTime = 60.0f;
	public float extraTime = 5.0f;
	
	void Awake()
	{
		m_started = true;
		m_ui = GameObject.FindObjectOfType<AirMeterUI>();
		
		Messenger.AddListener(TreasureHunterEvents.EVENT_AIR_COLLECTED, OnAirCollected);
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener(TreasureHunterEvents.EVENT_AIR_COLLECTED, OnAirCollected);
	}
	
	void OnAirCollected()
	{
		// Clamping refills without going below empty time, e.g. 3 s elapsed minus 5 s gives 0, a
		// full meter.
		m_time = Mathf.Clamp(m_time - extraTime, 0.0f, airTime);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_started)
		{
			m_time += Time.deltaTime;

			m_ui.airValue = 1.0f - (m_time / airTime);
		}
	}
}
