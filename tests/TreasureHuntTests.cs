/*
 * Tests for the treasure-hunt minigame. The constructor builds a TreasureHuntScene and caches its
 * PhysicSubmarine. Each test sets fields before loading the whole scene or chosen roots through
 * Host, so Start sees them. Host then drives time, axes, keys, mouse and tilt, and the tests check
 * the submarine, the controller's score and studs, spawning, the radar, the air meter, the sharks,
 * the geyser and the slow-down.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TreasureHuntTests : SceneTest
{
	readonly TreasureHuntScene scene;
	readonly PhysicSubmarine sub;

	public TreasureHuntTests()
	{
		scene = new TreasureHuntScene();
		sub = scene.submarine.GetComponent<PhysicSubmarine>();
	}

	/// <summary>
	/// Finds every live collector, so calling it again after a pickup counts what is left.
	/// </summary>
	static TreasureCollector[] Items() { return (TreasureCollector[])Object.FindObjectsOfType(typeof(TreasureCollector)); }

	/// <summary>
	/// One 0.02 s step after the teleport lets triggers and updates see the new position.
	/// </summary>
	void MoveSubTo(Vector3 position)
	{
		scene.submarine.transform.position = position;
		Host.Step(0.02f);
	}

	[Fact]
	public void ControllerFreezesTheIntroThenScoresTheFoundTreasure()
	{
		sub.maxSpeed = 0f;
		scene.Load();
		Host.Step(0.02f);
		// During the intro both the submarine component and its input are off.
		Assert.False(sub.enabled || sub.InputEnable);
		Host.Run(1.1f);
		Assert.True(sub.enabled && sub.InputEnable && sub.GetComponent<PhysicsVehicleKeyboardInput>().enabled);

		Host.Run(10.4f);
		MoveSubTo(Items().Single(t => t.isTreasure).transform.position);
		Assert.False(sub.InputEnable);
		// Finding the treasure cuts input and engine power and sets drag to 1.
		Assert.Equal(0f, sub.enginePower);
		Assert.Equal(1f, sub.rigidbody.drag);
		// 11.52 s: (100000 - 11520) * 0.1 points, and (100 - 11) * 3.5 studs.
		Near(8848, Object.FindObjectOfType<Scoring>().GetScore("TresorHunter"), 3);
		Assert.Equal(308, Object.FindObjectOfType<StudCounter>().total);
	}

	[Fact]
	public void ControllerEndsOnceAndGivesNoStudsOnALoss()
	{
		scene.Load();
		Host.Run(1f);
		TreasureHunterMinigameController hunt = scene.controller.GetComponent<TreasureHunterMinigameController>();
		// The second EndGame call is expected to change nothing: the score stays at the first,
		// lost, ending.
		hunt.EndGame(false);
		hunt.EndGame(true);
		// About 1 s elapsed gives (100000 - 1000) * 0.1 = 9900.
		Near(9900, Object.FindObjectOfType<Scoring>().total, 3);
		Assert.Equal(0, Object.FindObjectOfType<StudCounter>().total);
	}

	[Fact]
	public void SubmarineTurnsPitchesTurnsRoundAndKeepsItsLimits()
	{
		// Altitude is limited to 5–12; the climb below is expected to stop at the upper limit of
		// 12.
		sub.minMaxAltitude = new Vector2(5, 12);
		Host.Load(scene.submarine);
		sub.GetComponent<PhysicsVehicleKeyboardInput>().enabled = true;
		Host.SetAxis("Horizontal", 1f);
		Host.Run(0.5f);
		// Half a second of full right input gives about 45°, a rate of 90° per second.
		Near(45f, sub.m_turn, 0.5f);

		Host.SetAxis("Horizontal", 0f);
		Host.SetAxis("Vertical", 1f);
		Host.Run(1f);
		// Full vertical input caps the pitch at 15.
		Assert.Equal(15f, sub.m_upAndDown);
		Host.SetAxis("Vertical", 0f);
		Host.Run(2f);
		Near(0f, sub.m_upAndDown);
		Near(12f, sub.transform.position.y, 0.5f);
		Near(15f, sub.rigidbody.velocity.magnitude);
		Assert.True(Vector3.Dot(sub.rigidbody.velocity.normalized, sub.transform.forward) > 0.99f);

		Host.PressKey(KeyCode.Space);
		Host.Step(0.02f);
		// Space adds a half turn: 45° becomes 225° within one step.
		Near(225f, sub.m_turn, 0.5f);

		sub.SetMaxSpeed(2f);
		Host.Run(1f);
		Near(24.5f, sub.maxSpeed, 0.2f);
	}

	[Fact]
	public void KeyboardJoystickAndTiltReachTheSubmarineThroughInputManager()
	{
		scene.Load();
		InputManager input = sub.GetComponent<InputManager>();
		Host.SetAxis("Horizontal", 1f);
		Host.Step(0.02f);
		// The axis is ignored while the keyboard component is disabled. After it is enabled, the
		// value reads 1 at once, with no step.
		Assert.Equal(0f, input.GetHorizontalInput());
		sub.GetComponent<PhysicsVehicleKeyboardInput>().enabled = true;
		Assert.Equal(1f, input.GetHorizontalInput());

		Host.SetAxis("Horizontal", 0f);
		// A held mouse at these screen points gives full vertical, then full left, input.
		Host.SetMouse(true, new Vector3(800, 100, 0));
		Host.Step(0.02f);
		Assert.Equal(1f, input.GetVerticalInput());
		Host.SetMouse(true, new Vector3(100, 700, 0));
		Host.Step(0.02f);
		Assert.Equal(-1f, input.GetHorizontalInput());

		Host.SetMouse(false, Vector3.zero);
		Host.SetAcceleration(new Vector3(0.5f, -0.25f, 0));
		Host.Run(1.1f);
		// Tilt's y of -0.25 becomes the vertical input.
		Assert.Equal(-0.25f, input.GetVerticalInput());
		float turn = sub.m_turn;
		Host.Step(0.02f);
		// Tilt x 0.5 turns 0.5 · 0.02 · 90 = 0.9° per frame.
		Near(turn + 0.5f * 0.02f * 90f, sub.m_turn, 0.001f);
	}

	[Fact]
	public void SpawnPointsPlaceOneRealTreasureAndCollectingRemovesItems()
	{
		scene.treasures.GetComponent<TreasureSpawnPoints>().numTreasures = 10;
		int air = 0;
		// Counts air pickups; the listener is added before Load and removed once the item is
		// collected.
		Callback onAir = () => air++;
		Messenger.AddListener(TreasureHunterEvents.EVENT_AIR_COLLECTED, onAir);
		scene.Load();
		Host.Step(0.02f);
		TreasureCollector[] items = Items();
		// Six spawn points hold five items at most, each at its own point.
		Assert.Equal(5, items.Length);
		Assert.Single(items, t => t.isTreasure);
		Assert.Equal(5, items.Select(t => t.transform.position).Distinct().Count());
		// The spawn point objects are gone once the items have been placed.
		Assert.Empty(Object.FindObjectsOfType(typeof(TreasureSpawnPoint)));
		Assert.Equal(7, scene.radar.transform.childCount);

		MoveSubTo(items.First(t => !t.isTreasure).transform.position);
		Messenger.RemoveListener(TreasureHunterEvents.EVENT_AIR_COLLECTED, onAir);
		Assert.Equal(4, Items().Length);
		// Radar children drop from 7 to 6, one fewer for the collected item.
		Assert.Equal(6, scene.radar.transform.childCount);
		Assert.Equal(1, air);
	}

	[Fact]
	public void RadarPinsFarTreasuresToTheRimAndPingsByDistance()
	{
		sub.enabled = false;
		scene.roots.Remove(scene.controller);
		RadarUI radar = scene.radar.GetComponent<RadarUI>();
		radar.radius = 50f;
		scene.Load();
		Host.Step(0.125f);
		TreasureCollector[] items = Items();
		scene.submarine.transform.position = items[0].transform.position + new Vector3(0, 0, -10);
		// 1.875 s in 0.125 s steps brings the total to 2 s.
		Host.Run(1.875f, 0.125f);
		for (int i = 0; i < items.Length; i++)
		{
			UISprite marker = scene.radar.transform.Find("marker_" + i).GetComponent<UISprite>();
			float distance = Vector3.Distance(items[i].transform.position, scene.submarine.transform.position);
			// The bg sprite is 200 wide: 100 UI units stand for the radar's 50.
			Near(Mathf.Min(distance, 50f) * 2f, marker.transform.localPosition.magnitude);
			// Items inside the radius show white; items pinned to the rim show grey.
			Assert.Equal(distance <= 50f ? Color.white : Color.gray, marker.color);
		}
		// The nearest treasure, 10 away at soundDistance 20, pings every 0.5 s.
		Assert.Equal(4, scene.radar.GetComponent<AudioSource>().playCount);
		Near(344f, radar.radarArrow.localRotation.eulerAngles.z, 0.1f);
	}

	[Fact]
	public void AirRunsDownAndCollectedAirGivesTimeBack()
	{
		AirMeter meter = scene.airMeter.GetComponent<AirMeter>();
		meter.airTime = 10f;
		Host.Load(scene.airMeter);
		Host.Run(4f);
		// With 10 s of air, 4 s leave (10 - 4) / 10 = 0.6.
		Near(0.6f, scene.airMeter.GetComponentInChildren<UISprite>().fillAmount);
		Messenger.Broadcast(TreasureHunterEvents.EVENT_AIR_COLLECTED);
		Host.Step(0.02f);
		Near(1f, scene.airMeter.GetComponent<AirMeterUI>().airValue);
		Host.Run(8f);
		Messenger.Broadcast(TreasureHunterEvents.EVENT_AIR_COLLECTED);
		Host.Step(0.02f);
		// 0.6 rising to a capped 1, then 0.2 rising to 0.7, fits each pickup adding 0.5 of the
		// meter.
		Near(0.7f, scene.airMeter.GetComponent<AirMeterUI>().airValue);
	}

	[Fact]
	public void SharksCircleUntilThePlayerEntersThenFleeAlongItsHeading()
	{
		// A 60 s intro covers the whole test.
		scene.controller.GetComponent<TreasureHunterMinigameController>().introDuration = 60f;
		scene.Load();
		Host.Run(0.5f);
		Transform[] sharks = Enumerable.Range(0, 3).Select(i => scene.sharks.transform.GetChild(i)).ToArray();
		Vector3 before = sharks[0].localPosition;
		Host.Run(0.5f);
		Assert.NotEqual(before, sharks[0].localPosition);
		// Circling keeps each shark's distance from the group's centre.
		Near(before.magnitude, sharks[0].localPosition.magnitude, 0.001f);

		Vector3[] start = sharks.Select(s => s.localPosition).ToArray();
		// Facing yaw 90°: the fleeing sharks are expected to travel 100 units and face between 60°
		// and 120°.
		scene.submarine.transform.rotation = Quaternion.Euler(0, 90, 0);
		MoveSubTo(scene.sharks.transform.position);
		// Entering the shark group cuts engine power from 1000 to 300.
		Assert.Equal(300f, sub.enginePower);
		Host.Run(2f);
		for (int i = 0; i < 3; i++)
		{
			Near(100f, Vector3.Distance(start[i], sharks[i].localPosition), 0.1f);
			Assert.InRange(sharks[i].rotation.eulerAngles.y, 60f, 120f);
		}
	}

	[Fact]
	public void GeyserSlowsThePlayerOnlyWhileEmitting()
	{
		sub.enabled = false;
		DeepSeaGeyser geyser = scene.geyser.GetComponent<DeepSeaGeyser>();
		geyser.startOn = false;
		Host.Load(scene.submarine, scene.geyser);
		Host.Run(1f, 0.25f);
		Assert.False(geyser.particles.isPlaying);
		MoveSubTo(scene.geyser.transform.position);
		// While the geyser is not emitting, touching it leaves engine power at 1000.
		Assert.Equal(1000f, sub.enginePower);
		MoveSubTo(Vector3.zero);

		// Off for 3 s from the start, then on for 2 s.
		Host.Run(2.5f, 0.25f);
		Assert.True(geyser.particles.isPlaying);
		MoveSubTo(scene.geyser.transform.position);
		Assert.Equal(300f, sub.enginePower);
		Host.Run(2f, 0.25f);
		// About 5.5 s after the start falls in the geyser's second off period.
		Assert.False(geyser.particles.isPlaying);
	}

	[Fact]
	public void SlowDownShakesTheModelThenRestoresSpeedAndDestructs()
	{
		SlowDownOnCollision slow = scene.geyser.GetComponent<SlowDownOnCollision>();
		slow.autoDestruct = true;
		Host.Load(scene.submarine, scene.geyser);
		Host.Step(0.02f);
		slow.SlowDown();
		// SlowDown cuts the maximum speed from 15 to 5; about 2.1 s later speed, power and the
		// model's position are all expected back.
		Assert.Equal(5f, sub.maxSpeed);
		Host.Run(0.3f);
		Assert.True(Mathf.Abs(scene.model.transform.localPosition.x) > 1f);
		Host.Run(1.8f);
		Assert.Equal(1000f, sub.enginePower);
		Assert.Equal(15f, sub.maxSpeed);
		Assert.Equal(Vector3.zero, scene.model.transform.localPosition);
		// Unity's overloaded == reports the self-destroyed geyser object as null.
		Assert.True(scene.geyser == null);
	}
}
