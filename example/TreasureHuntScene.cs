// The underwater treasure hunt's scene for the example, and a player that steers to the nearest item.
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using UnityEngine;
using static SceneObjects;

/// <summary>
/// The constructor builds the objects inactive, Load hands the roots to Host together, and Run
/// steers toward the nearest TreasureCollector each frame until no treasure is left.
/// </summary>
public class TreasureHuntScene
{
	public readonly List<GameObject> roots = new List<GameObject>();
	public readonly GameObject submarine, model, radar, airMeter, treasures, sharks, geyser, controller;

	public TreasureHuntScene()
	{
		submarine = Root(roots, "submarine", 0, 10, 0);
		submarine.tag = "Player";
		submarine.AddComponent<Rigidbody>().useGravity = false;
		submarine.AddComponent<Collider>().radius = 1f;
		// At world (0, 9.5, 0), half a unit below the submarine's origin, since Obj sets world
		// positions.
		Obj("CenterOfMass", submarine, 0, 9.5f, 0);
		model = Obj("prefab_60092_submarine", submarine, 0, 10, 0);
		submarine.AddComponent<InputManager>();
		// With this disabled, InputManager adds no keyboard axes and GetKeyDown returns false;
		// only the joystick and accelerometer made below feed it.
		submarine.AddComponent<PhysicsVehicleKeyboardInput>().enabled = false;
		submarine.AddComponent<PhysicsVehicleBoost>();
		PhysicSubmarine physics = submarine.AddComponent<PhysicSubmarine>();
		physics.smoothTurn = 90f;
		physics.maxSpeed = 15f;

		GameObject camera = Root(roots, "camera", 0, 15, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		radar = Root(roots, "radar");
		Obj("bg", radar).AddComponent<UISprite>().width = 200;
		GameObject arrow = Obj("arrow", radar);
		// The atlas is its own root, so it loads with the others while the arrow's sprite refers
		// to it.
		arrow.AddComponent<UISprite>().atlas = Root(roots, "atlas").AddComponent<UIAtlas>();
		radar.AddComponent<RadarUI>().radarArrow = arrow.transform;
		radar.AddComponent<AudioSource>().clip = new AudioClip { name = "ping" };

		airMeter = Root(roots, "airmeter");
		airMeter.AddComponent<AirMeterUI>().bar = Obj("bar", airMeter).AddComponent<UISprite>();
		airMeter.AddComponent<AirMeter>();

		// Six (x, z) pairs at height 10: (40, 40), (-40, 60), (60, -30), (-50, -40), (0, 90) and
		// (80, 50).
		float[] spots = { 40, 40, -40, 60, 60, -30, -50, -40, 0, 90, 80, 50 };
		for (int i = 0; i < spots.Length; i += 2) Root(roots, "spawn", spots[i], 10, spots[i + 1]).AddComponent<TreasureSpawnPoint>();
		// Inactive and outside roots; TreasureSpawnPoints reaches it through treasurePrefab, with
		// a trigger of radius 3.
		GameObject treasurePrefab = Obj("treasure");
		Trigger<TreasureCollector>(treasurePrefab, 3f);
		treasures = Root(roots, "treasures");
		treasures.AddComponent<TreasureSpawnPoints>().treasurePrefab = treasurePrefab;

		GameObject sharkPrefab = Obj("shark");
		sharkPrefab.AddComponent<DeepSeaShark>().sharkModel = Obj("model", sharkPrefab);
		sharks = Root(roots, "sharks", 20, 10, 20);
		Trigger<SharkBunch>(sharks, 5f).sharkPrefab = sharkPrefab;
		SlowDown(sharks);

		geyser = Root(roots, "geyser", -20, 10, 30);
		DeepSeaGeyser jet = Trigger<DeepSeaGeyser>(geyser, 4f);
		jet.particles = geyser.AddComponent<ParticleSystem>();
		jet.delay_on = 2f;
		jet.delay_off = 3f;
		SlowDown(geyser);

		Root(roots, "joystick").AddComponent<VirtualJoytickTreasureHunter>();
		Root(roots, "accelerometer").AddComponent<AccelerometerInput>();

		controller = Root(roots, "controller");
		controller.AddComponent<TreasureHunterMinigameController>().introDuration = 1f;
		controller.AddComponent<Scoring>();
		controller.AddComponent<GameTimer>();
		controller.AddComponent<StudCounter>();
	}

	/// <summary>
	/// Sharks and geyser get the same settings: engine power 300, max speed 5, back to normal after
	/// 2 s.
	/// </summary>
	static void SlowDown(GameObject go)
	{
		SlowDownOnCollision slow = go.AddComponent<SlowDownOnCollision>();
		slow.slowDownEnginePower = 300f;
		slow.slowDownMaxSpeed = 5f;
		slow.delayToNormalSpeed = 2f;
	}

	public void Load() { Host.Load(roots.ToArray()); }

	public static void Run()
	{
		TreasureHuntScene scene = new TreasureHuntScene();
		scene.Load();
		int items = 0;
		// At most 7500 frames of 0.02 s, or 150 simulated seconds, ending early once no collector
		// has isTreasure set.
		for (int frame = 1; frame <= 150 * 50 && RealTreasure() != null; frame++)
		{
			scene.Steer();
			Host.Step(0.02f);
			// Keeps the highest count seen, so Print can show collected as that count minus the
			// collectors still present.
			items = Math.Max(items, Object.FindObjectsOfType(typeof(TreasureCollector)).Length);
			if (frame % 100 == 0) scene.Print(items);
		}
		scene.Print(items);
		Console.WriteLine("score {0}, studs {1}", Object.FindObjectOfType<Scoring>().total, Object.FindObjectOfType<StudCounter>().total);
	}

	static TreasureCollector RealTreasure()
	{
		// Null when no collector has isTreasure set, which ends Run's loop.
		return Array.Find((TreasureCollector[])Object.FindObjectsOfType(typeof(TreasureCollector)), t => t.isTreasure);
	}

	// The player: turns toward the nearest item left.
	void Steer()
	{
		Transform sub = submarine.transform;
		float best = float.MaxValue, turn = 0f;
		foreach (TreasureCollector item in Object.FindObjectsOfType(typeof(TreasureCollector)))
		{
			Vector3 to = item.transform.position - sub.position;
			// Farther items are skipped; one at the same distance as the best replaces it.
			if (to.magnitude > best) continue;
			best = to.magnitude;
			float side = Vector3.Cross(sub.forward, to.normalized).y;
			// For an item behind, the 1e-3 makes an exact dead-astern target (side 0) give
			// Sign(0.001) = 1 rather than 0; items ahead get side × 3 clamped to [-1, 1].
			turn = Vector3.Dot(sub.forward, to) < 0f ? Math.Sign(side + 1e-3f) : Mathf.Clamp(side * 3f, -1f, 1f);
		}
		// With no items left, turn stays 0.
		Host.SetAxis("Horizontal", turn);
	}

	void Print(int items)
	{
		int markers = 0, inRange = 0;
		for (int i = 0; i < radar.transform.childCount; i++)
		{
			UISprite sprite = radar.transform.GetChild(i).GetComponent<UISprite>();
			// Every child sprite named radar_point counts as a marker, and one whose red channel
			// is exactly 1 counts as in range.
			if (sprite.spriteName == "radar_point") { markers++; if (sprite.color.r == 1f) inRange++; }
		}
		// P0 shows airValue as a whole percentage, so 0.75 prints as 75 with a percent sign.
		Console.WriteLine("{0,5:F1}s  air {1,4:P0}  radar {2} markers ({3} in range)  collected {4} of {5}",
			Time.time, airMeter.GetComponent<AirMeterUI>().airValue, markers, inRange, items - Object.FindObjectsOfType(typeof(TreasureCollector)).Length, items);
	}
}
