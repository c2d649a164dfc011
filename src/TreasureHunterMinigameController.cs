/*
 * Treasure hunt minigame controller: it loads the level additively and toggles submarine controls
 * around the intro via messenger events. It also scores the remaining time and stops the vehicle
 * at teardown.
 */
using UnityEngine;

public class TreasureHunterMinigameController : MinigameController
{
	public int baseTimeLevelInMilliseconds = 100000;
	public float scoringMultiplier = 0.1f;
	public float studMultiplier = 3.5f;

	public override JobType type
	{
		get { return JobType.TreasureHunter; }
	}
	
	protected override void Awake()
	{
		Application.LoadLevelAdditive("TreasureHunter_Web");

		// These listeners are removed in OnDestroy; the two pairs must stay matched or the
		// handlers remain registered after this object is destroyed.
		Messenger.AddListener("BeginIntro", OnBeginIntro);
		Messenger.AddListener("CompleteIntro", OnCompleteIntro);
		
		base.Awake();
	}
	
	// Disable controls
	private void OnBeginIntro()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if( player ) player.GetComponent<PhysicSubmarine>().enabled = false;
		if( player ) player.GetComponent<PhysicSubmarine>().InputEnable = false;
	}
	
	// After intro enable play controls
	private void OnCompleteIntro()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if( player ) player.GetComponent<PhysicSubmarine>().enabled = true;
		if( player ) player.GetComponent<PhysicSubmarine>().InputEnable = true;
		
		if( player ) player.GetComponent<PhysicsVehicleKeyboardInput>().enabled = true;
	}
	
	protected override void CalculateScore(Scoring scoring, GameTimer timer, bool win)
	{
		int maxTimeInMilliseconds = baseTimeLevelInMilliseconds;
		// The score uses time left: with a 100000 ms base and 40000 ms elapsed, 60000 remains,
		// times 0.1 gives 6000; overruns clamp to 0.
		int actualTimeInMilliseconds = Mathf.Clamp(maxTimeInMilliseconds - timer.elapsedMilliseconds, 0, maxTimeInMilliseconds);
				
		scoring.AddScore("TresorHunter", (int) (actualTimeInMilliseconds * scoringMultiplier));
	}

	protected override void CalculateStuds(StudCounter counter, GameTimer timer, bool win)
	{	
		if (win)
		{
			int maxTimeInSeconds = baseTimeLevelInMilliseconds / 1000;
			// Studs are awarded only on a win, in seconds: a 100 s base minus 40 s elapsed gives
			// 60, times 3.5 is 210.
			int actualTimeInSeconds = (int)Mathf.Clamp(maxTimeInSeconds - timer.elapsed, 0, maxTimeInSeconds);
			
			counter.AddStuds((int) (actualTimeInSeconds * studMultiplier));
		}
	}
		
	protected override void Teardown()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if( player ) player.GetComponent<PhysicSubmarine>().InputEnable = false;
		
		PhysicsVehicleBase target = FindObjectOfType( typeof(PhysicsVehicleBase) ) as PhysicsVehicleBase;
		if (target)
		{
			// Cutting engine power and raising drag lets the vehicle coast to a stop instead of
			// halting instantly.
			target.enginePower = 0f;
			target.gameObject.rigidbody.drag = 1.0f;
		}
	}
	
	protected override void OnDestroy()
	{
		Messenger.RemoveListener("BeginIntro", OnBeginIntro);
		Messenger.RemoveListener("CompleteIntro", OnCompleteIntro);
		
		base.OnDestroy();
	}
}
