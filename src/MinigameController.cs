using UnityEngine;

/// <summary>
/// Base of the minigames: broadcasts "BeginIntro" when the game starts and "CompleteIntro"
/// introDuration seconds later, and ends the game once, scoring it with the scene's Scoring,
/// GameTimer and StudCounter.
/// </summary>
public abstract class MinigameController : MonoBehaviour
{
	public float introDuration = 3.0f;
	
	private float m_introEnd;
	private bool m_introDone;
	private bool m_ended;
	
	public abstract JobType type { get; }
	
	protected virtual void Awake()
	{
	}
	
	void Start()
	{
		m_introEnd = Time.time + introDuration;
		Messenger.Broadcast("BeginIntro", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	protected virtual void Update()
	{
		if(!m_introDone && Time.time >= m_introEnd)
		{
			m_introDone = true;
			Messenger.Broadcast("CompleteIntro", MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
	
	protected virtual void OnDestroy()
	{
	}
	
	/// <summary>
	/// Only the first call counts: Teardown stops play, then the score and studs are counted.
	/// </summary>
	public void EndGame(bool win)
	{
		if(m_ended) return;
		m_ended = true;
		
		Teardown();
		GameTimer timer = FindObjectOfType<GameTimer>();
		CalculateScore(FindObjectOfType<Scoring>(), timer, win);
		CalculateStuds(FindObjectOfType<StudCounter>(), timer, win);
	}
	
	protected abstract void CalculateScore(Scoring scoring, GameTimer timer, bool win);
	protected abstract void CalculateStuds(StudCounter counter, GameTimer timer, bool win);
	protected abstract void Teardown();
}
