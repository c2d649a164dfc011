using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SwampRaceTests : SceneTest
{
	readonly SwampRaceScene scene;
	readonly Runner runner;
	readonly Movement movement;

	public SwampRaceTests()
	{
		scene = new SwampRaceScene();
		runner = scene.rival.GetComponent<Runner>();
		movement = scene.rival.GetComponent<Movement>();
	}

	// Loads the race and lets the intro finish.
	void Start()
	{
		scene.Load();
		Host.Run(1.1f);
	}

	void Place(GameObject go, float x, float z, float yaw = 0)
	{
		go.transform.position = new Vector3(x, 0, z);
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
	}

	[Fact]
	public void ControllerFreezesTheIntroThenEndsAndScoresTheCapture()
	{
		Rigidbody player = scene.player.rigidbody, body = scene.body.rigidbody;
		PhysicsBoat boat = scene.player.GetComponent<PhysicsBoat>();
		RunnerAIBoat ai = scene.rival.GetComponent<RunnerAIBoat>();
		scene.Load();
		Host.Step(0.02f);
		Assert.True(player.isKinematic && !player.useGravity && !scene.player.GetComponent<Boyancy>().enabled && !boat.InputEnable);
		Assert.False(movement.enabled || body.useGravity || scene.body.GetComponent<Boyancy>().enabled || scene.rival.GetComponent<AdjustSpeedMovement>().enabled);

		Host.Run(1.1f);
		Assert.True(!player.isKinematic && player.useGravity && scene.player.GetComponent<Boyancy>().enabled && boat.InputEnable);
		Assert.True(movement.enabled && body.useGravity && scene.body.GetComponent<Boyancy>().enabled && scene.rival.GetComponent<AdjustSpeedMovement>().enabled);
		Assert.True(Field<bool>(ai, "m_run") && scene.indicators.transform.GetChild(0).gameObject.activeSelf);

		Host.Run(2.5f);
		scene.rival.transform.position = scene.player.transform.position;
		Host.Step(0.02f);
		GameTimer timer = Object.FindObjectOfType<GameTimer>();
		Host.Run(1f);
		Near(2.58f, timer.elapsed, 0.03f);
		Assert.False(scene.indicators.transform.GetChild(0).gameObject.activeSelf || boat.InputEnable || movement.enabled || Field<bool>(ai, "m_run"));
		Assert.Null(scene.player.GetComponent<CaptureBehaviour>());
		Assert.Equal(0f, boat.enginePower);
		Assert.True(body.isKinematic && !body.useGravity && !scene.body.GetComponent<BoatRotation>().enabled);
		Assert.Equal((int)((100000 - timer.elapsedMilliseconds) * 0.1f), Object.FindObjectOfType<Scoring>().GetScore("Swamp"));
		// (100 - 2.58) s gives 97, times 3.5 plus 90.
		Assert.Equal(429, Object.FindObjectOfType<StudCounter>().total);
	}

	[Fact]
	public void RivalBoostsOffScreenWhenThePlayerIsAhead()
	{
		scene.rival.GetComponent<AdjustSpeedMovement>().boostDuration = 0f;
		Start();
		scene.player.GetComponent<PhysicsBoat>().InputEnable = false;
		runner.track = scene.tracks[0];
		(float x, float z, float yaw, float rivalZ, bool boost)[] cases =
		{
			(0, 160, 0, 10, true),    // a later track, the rival behind the camera
			(0, 160, 180, 10, false), // a later track, the rival in view
			(0, 25, 0, 10, true),     // the same track, further along
			(0, 2, 180, 10, false),   // the same track, behind
			(0, 30, 180, 45, false),  // behind, in the second half of the same track, the rival behind the camera
		};
		foreach (var c in cases)
		{
			Place(scene.player, c.x, c.z, c.yaw);
			Place(scene.rival, 0, c.rivalZ);
			Host.Step(0.02f);
			Assert.Equal(c.boost, movement.speed > 8f);
		}
		// The player, without a Runner, reads the lane of the track it is on.
		Assert.Equal(0, scene.player.GetComponent<BoatStandings>().IndexTrack);
	}

	[Fact]
	public void RivalTakesTheBranchAwayFromThePlayer()
	{
		Start();
		scene.player.GetComponent<PhysicsBoat>().InputEnable = false;
		foreach (int side in new[] { 10, -10 })
		{
			runner.track = scene.tracks[1];
			Place(scene.rival, 0, 74);
			Place(scene.player, side, 80);
			Host.Step(0.02f);
			Assert.Equal(-System.Math.Sign(side), runner.directionWeight);
			Host.Run(3.5f);
			Assert.Same(scene.tracks[side > 0 ? 2 : 3], runner.track);
		}

		// Nothing on the player's left: a random one of the branches there are.
		scene.tracks[1].joint.connections = new Track[] { null, scene.tracks[2], scene.tracks[3] };
		runner.track = scene.tracks[1];
		Place(scene.player, 10, 80);
		Place(scene.rival, 0, 74);
		Host.Step(0.02f);
		Assert.Contains(runner.directionWeight, new[] { 0, 1 });

		runner.track = scene.tracks[4];
		Host.Step(0.02f);
		Assert.Equal(0, runner.directionWeight);
	}

	[Fact]
	public void RivalDropsObstaclesOnThePlayerBehindItAfterADelay()
	{
		Start();
		scene.player.GetComponent<PhysicsBoat>().InputEnable = false;
		Place(scene.player, 0, -15);
		Host.Run(0.5f);
		Assert.Empty(Object.FindObjectsOfType(typeof(DropObstacles)));

		Host.Run(0.6f);
		DropObstacles obstacle = (DropObstacles)Object.FindObjectOfType(typeof(DropObstacles));
		Assert.Equal(1, Object.FindObjectOfType<SwampPoliceAudio>().GetComponent<AudioSource>().playCount);
		Host.Run(1f);
		Assert.Equal(-1.5f, obstacle.transform.position.y);
		// It lands a hundredth of the way from the boat's drop point toward the player.
		Assert.InRange(obstacle.transform.position.z, -1f, 10f);

		scene.rival.GetComponent<RunnerAIBoat>().RunBehavior(false);
		int dropped = Object.FindObjectsOfType(typeof(DropObstacles)).Length;
		Host.Run(3f);
		Assert.Equal(dropped, Object.FindObjectsOfType(typeof(DropObstacles)).Length);
	}

	[Fact]
	public void TrackParserNumbersTheChainAndMeasuresItsLanes()
	{
		scene.Load();
		RacerLaneProperties[] lanes = new[] { 0, 1, 2, 4 }.Select(i => scene.tracks[i].arcs[0].GetComponent<RacerLaneProperties>()).ToArray();
		Assert.Equal(new[] { 0, 1, 2, 3 }, lanes.Select(l => l.index));
		// Origin to origin, and for the last track its origin to its last arc.
		Assert.Equal(new[] { 50f, 50.25f, 50.25f, 100f }, lanes.Select(l => (float)System.Math.Round(l.width, 2)));
		Assert.Null(scene.tracks[3].arcs[0].GetComponent<RacerLaneProperties>());

		// A dead-end joint ends the walk instead of looping on that track.
		scene.tracks[4].joint = scene.tracks[4].gameObject.AddComponent<TrackJoint>();
		scene.tracks[4].joint.connections = new Track[] { null };
		var walk = new System.Threading.Thread(() => scene.tracks[0].GetComponent<TrackParser>().TraverseArcTrack(scene.tracks[0])) { IsBackground = true };
		walk.Start();
		Assert.True(walk.Join(5000));
	}
}
