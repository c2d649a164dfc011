using UnityEngine;

/// <summary>
/// Swamp race minigame: freezes both boats during the intro, releases them on CompleteIntro, boosts
/// the rival when it falls behind, and scores by elapsed time.
/// </summary>
public class SwampGameController : MinigameController {
	
	BoatStandings m_playerPosition;
	BoatStandings m_enemyPosition;
	
	// enemy and player
	GameObject m_player, m_enemy;
	
	// adjust the speed of the enemy ( depending on position )
	AdjustSpeedMovement m_adjustspeed;
	
	int m_qualityLevel, m_maximumLODLevel;
	
	public int baseTimeLevelInMilliseconds = 100000;
	public float scoringMultiplier	= 0.1f;
	public float studMultiplier = 3.5f;
	public int studAdditioner = 90;
	
	// stops the detection of position once its done.
	public bool usePositionDetection = true; 
	
	// gets what  minigame we are playing
	public override JobType type
	{
		get{return JobType.Swamp;}
	}
	
	/// <summary>
	/// The scene lookups below assume the additive scenes and the Runner are present;
	/// FindObjectOfType for Runner is dereferenced without a null check.
	/// </summary>
	protected override void Awake()
	{
		//load the level which has all necesary settings for the minigame and the cinamtic / cut scense / intros for the mini game
		Application.LoadLevelAdditive("SwampPolice_Web");
		Application.LoadLevelAdditive("SwampPolice_Cinematics");

		// Must be registered before the intro can finish; OnDestroy removes it again.
		Messenger.AddListener("CompleteIntro", OnCompleteIntro);
		
		// arrow movements for the racing - applies to both player and enemy
		ArrowOrientation _arrowOrientation = FindObjectOfType(typeof(ArrowOrientation)) as ArrowOrientation;
		if(_arrowOrientation)
			_arrowOrientation.update = true;
		
		//find the player by its tag
		m_player = GameObject.FindGameObjectWithTag("Player");
		
		//enemy vehicle find and return objects
		m_enemy = (FindObjectOfType(typeof(Runner)) as Runner).gameObject;
		
		//player objects are not active on awake becuase we want it to float on the water before hand but will be used after play intro
		if(m_player != null)
		{
			// The player is held kinematic without gravity or buoyancy so it stays put until
			// OnCompleteIntro restores physics.
			m_player.rigidbody.useGravity = false;
			m_player.rigidbody.isKinematic = true;
			m_player.GetComponent<Boyancy>().enabled = false; // disables the buoyancy until the intro is complete
			PhysicsBoat physBoat = m_player.GetComponent<PhysicsBoat>();
			
			if(physBoat != null)
			{
				physBoat.InputEnable = false; //disable the boat
			}
		}
		
		// enemy objects are not active on awake - they come on after the intro
		if(m_enemy != null)
		{
			if(m_enemy.transform.parent != null) 
			{
				m_enemy.transform.parent.gameObject.GetComponentInChildren<Rigidbody>().useGravity = false; // stops our game or "runner" from applying gravity
				m_enemy.transform.parent.gameObject.GetComponentInChildren<Boyancy>().enabled = false;//gets the boyanyc of the object to then preventing the boat from floating on initial run
			}
			
			//gets the movement and then disables the in script move method
			m_enemy.GetComponent<Movement>().enabled = false;
			
			// gets the adjust speed ( for the boost when the player gets ahead )
			m_adjustspeed = m_enemy.GetComponent<AdjustSpeedMovement>();
			m_adjustspeed.enabled = false;
		}
		
		// Quality settings are applied before base.Awake runs.
		MobileSettings();
		base.Awake();
	}
	
	// handles all mobile setting - this must be placed before all game issues
	void MobileSettings()
	{
		//map the level bias back to the quality setting
		 QualitySettings.lodBias = 1;
	}
	
	// initalites when the intro has been completed ( event based )
	void OnCompleteIntro()
	{
		// looks after the player boat's positions 
		if(m_player)
		{
			// Reverses the freeze done in Awake, in the same pieces, for player and rival.
			m_player.rigidbody.isKinematic = false;//no longer kinematics but actual physics
			m_player.rigidbody.useGravity = true;
			
			//player position and track positioning
			m_playerPosition = m_player.GetComponent<BoatStandings>();
			m_player.GetComponent<Boyancy>().enabled = true;
			
			// enables input 
			PhysicsBoat physBoat = m_player.GetComponent<PhysicsBoat>();
			if(physBoat != null)
			{
				physBoat.InputEnable = true; 
			}
		}
		
		if(m_enemy)
		{
			m_enemyPosition = m_enemy.GetComponent<BoatStandings>();
			
			if(m_enemy.transform.parent != null) 
			{
				m_enemy.transform.parent.gameObject.GetComponentInChildren<Boyancy>().enabled = true; 
				m_enemy.transform.parent.gameObject.GetComponentInChildren<Rigidbody>().useGravity = true;
			}
		
			m_enemy.GetComponent<Movement>().enabled = true;
			// The rival's AI only starts here, so it never acts during the intro.
			m_enemy.GetComponent<RunnerAIBoat>().RunBehavior(true);
			m_adjustspeed.enabled = true;
		}
		
		// starts the indicator / timer - our custom timer
		Indicators indicators = (FindObjectOfType(typeof(Indicators))) as Indicators;
		indicators.SetEnable(true);
		
		// starts the timer
		GameTimer timer = (FindObjectOfType(typeof(GameTimer))) as GameTimer;
		timer.SendMessage("StartTimer");
	}
	
	/// <summary>
	/// The rival boosts when the player is on a later track, or on the same track but further
	/// along, and only while the rival is off screen.
	/// </summary>
	protected override void Update()
	{
		// uses our power up thing
		if(usePositionDetection && m_playerPosition != null && m_enemyPosition != null)
		{
			// sets the behaivor and power up - checks if the player is higher up on the track ( for the boats )
			if(m_playerPosition.IndexTrack > m_enemyPosition.IndexTrack)
			{
				// boosts only while the enemy is not in our line of sight
				if(!MathUtil.IsInViewport(m_adjustspeed.transform.position))
				{
					m_adjustspeed.OnBoost();
				}
			}
			else if(m_playerPosition.IndexTrack == m_enemyPosition.IndexTrack && m_playerPosition.Distance > m_enemyPosition.Distance &&
					!MathUtil.IsInViewport(m_adjustspeed.transform.position))
			{
				// boosts only while the enemy is not in our line of sight
				m_adjustspeed.OnBoost();
			}
		}
		
		base.Update(); // this must be here / at the end
	}
	
	protected override void CalculateScore(Scoring scoring, GameTimer timer, bool win)
	{
		// Points fall with time: with 100000 ms base and 40000 ms elapsed, 60000 * 0.1 gives 6000;
		// any time past the base gives 0.
		int value = Mathf.Clamp( baseTimeLevelInMilliseconds - timer.elapsedMilliseconds, 0, baseTimeLevelInMilliseconds);
		
		scoring.AddScore("Swamp",(int)(value * scoringMultiplier));
	}
	
	protected override void CalculateStuds(StudCounter counter, GameTimer timer, bool win)
	{
		if(win)
		{
			// Stud reward on a win: base 100 s minus 40 s elapsed gives 60, and 60 * 3.5 + 90
			// gives 300 studs.
			int value = baseTimeLevelInMilliseconds / 1000; //seconds
			int totalStuds = (int) Mathf.Clamp(value - timer.elapsed, 0, value);
			counter.AddStuds((int)(totalStuds * studMultiplier + studAdditioner)); // checks to add to the total in score board
		}
	}
	
	/// <summary>
	/// Stops the timer, input and motion, and the rival's AI, at the end of the game.
	/// </summary>
	protected override void Teardown()
	{
		//stops the timer
		GameTimer _timer = FindObjectOfType(typeof(GameTimer)) as GameTimer;
		_timer.SendMessage("StopTimer");
		
		// gets the indicator
		Indicators indicators = (FindObjectOfType(typeof(Indicators))) as Indicators;
		indicators.SetEnable(false);
		
		//stops the power up trigger 
		usePositionDetection = false;
		
		// destroys the capture behaivor 
		Destroy(m_player.GetComponent<CaptureBehaviour>());
		
		PhysicsVehicleBase _physics = (FindObjectOfType(typeof(PhysicsVehicleBase))) as PhysicsVehicleBase;
		
		// stops all the physics for the boat vehicle system
		if(_physics)
		{
			(_physics as PhysicsBoat).InputEnable = false;//stop the input ( or in this case the power being applied to effect the velocity )
			_physics.enginePower = 0;
			_physics.rigidbody.velocity = Vector3.zero;
		}
		
		// stops the rotation and its effect of gravity on the boat
		BoatRotation _boatRotation = (FindObjectOfType(typeof(BoatRotation))) as BoatRotation;
		if(_boatRotation)
		{
			_boatRotation.enabled = false;
			_boatRotation.rigidbody.useGravity = false;
			_boatRotation.rigidbody.isKinematic = true;// a failsafe in case the effect of gravity or forces is disabled
		}
		
		// stops the movement of the vehicle
		Movement _move = (FindObjectOfType(typeof(Movement))) as Movement;
		
		if(_move)
		{
			_move.enabled = false; // in this sense we disable movement which means in the script disable it
			
			// behavior chjecking... disable the checking of the track system ( the AI / track position )
			m_enemy.GetComponent<RunnerAIBoat>().RunBehavior(false);
		}
		
	}
	
	/// <summary>
	/// Removes the listener so the messenger keeps no reference to a destroyed controller.
	/// </summary>
	protected override void OnDestroy()
	{
		// this must be here ( at the least )
		Messenger.RemoveListener("CompleteIntro", OnCompleteIntro);
		base.OnDestroy();
	}
}
