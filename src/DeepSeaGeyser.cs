/*
 * Toggles a particle system, on for delay_on seconds then off for delay_off seconds, repeating for
 * the object's life; startOn chooses whether the first phase is on or off. Players entering the
 * trigger are slowed only while particles are emitting.
 */
using UnityEngine;
using System.Collections;

public class DeepSeaGeyser : MonoBehaviour {
	
	public bool startOn = true;
	public ParticleSystem particles;
	public float delay_on;	//delay time for particle to off, duration
	public float delay_off;	//delay time for particle to start
	
	private bool m_isEmitting = true;
	private SlowDownOnCollision m_slowDown;
	
	void Awake()
	{
		m_slowDown = GetComponent<SlowDownOnCollision>();
	}

	// Use this for initialization
	void Start () 
	{
		if(startOn)
		{
			StartCoroutine("ParticlesCoroutine");
		}
		else
		{
			StartCoroutine("ParticlesOffCoroutine");
		}
	}
	
	IEnumerator ParticlesCoroutine()
	{
		yield return new WaitForSeconds(delay_on);
		particles.Stop();
		m_isEmitting = false;
		
		yield return new WaitForSeconds(delay_off);
		particles.Play();
		m_isEmitting = true;
		
		// Waits on a fresh copy of itself, so each cycle nests one more coroutine.
		yield return StartCoroutine("ParticlesCoroutine");
	}
	
	IEnumerator ParticlesOffCoroutine()
	{
		// Stops emission at once, then joins the regular cycle after one off period.
		particles.Stop();
		m_isEmitting = false;
		yield return new WaitForSeconds(delay_off);
		particles.Play();
		m_isEmitting = true;
		yield return StartCoroutine("ParticlesCoroutine");
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The emitting flag gates the slowdown, so a player entering during an off period passes
		// unaffected.
		if(other.gameObject.tag == "Player" && m_isEmitting)
		{
			m_slowDown.SlowDown();
		}
	}
}
