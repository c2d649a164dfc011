// The swamp boat race's scene for the example, and a player that steers after the rival.
using System;
using System.Collections.Generic;
using UnityEngine;
using static SceneObjects;
using Object = UnityEngine.Object;

/// <summary>
/// The constructor builds every object inactive, Load hands the roots to Host in one call, and Run
/// alternates Steer, Host.Step and a check on the rival's speed each frame.
/// </summary>
public class SwampRaceScene
{
	/// <summary>
	/// Only objects made through Root are listed; children made with Obj reach Host through their
	/// root, and the unparented log built below stays out of this list.
	/// </summary>
	public readonly List<GameObject> roots = new List<GameObject>();
	public readonly ArcTrack[] tracks;
	public readonly GameObject player, camera, rival, body, indicators, controller;

	public SwampRaceScene()
	{
		// A chain of tracks with a junction: 0, 1, then 2 on the left or 3 on the right, then 4.
		tracks = new[] { Track("track0", 0, 0, 0, 25, 0, 50), Track("track1", 0, 50, 0, 75, 0, 100),
			Track("track2", -5, 100, -20, 125, 0, 150), Track("track3", 5, 100, 20, 125, 0, 150), Track("track4", 0, 150, 0, 175, 0, 200, 0, 250) };
		// Join takes three connection slots: track1 fills the first with track2 and the third with
		// track3, and the others put their single successor in the middle slot.
		Join(tracks[0], null, tracks[1], null);
		Join(tracks[1], tracks[2], null, tracks[3]);
		Join(tracks[2], null, tracks[4], null);
		Join(tracks[3], null, tracks[4], null);
		tracks[0].gameObject.AddComponent<TrackParser>();

		player = Root(roots, "player", 10, 0, 15);
		player.tag = "Player";
		player.AddComponent<Rigidbody>().drag = 1f;
		player.AddComponent<Boyancy>();
		player.AddComponent<InputManager>();
		player.AddComponent<PhysicsVehicleKeyboardInput>();
		player.AddComponent<PhysicsBoat>();
		player.AddComponent<BoatStandings>();
		// CaptureBehaviour finds the scene's Runner, here the rival's runner, and ends the game as
		// won once the two are less than 4 units apart.
		player.AddComponent<CaptureBehaviour>().captureDistance = 4f;
		camera = Obj("camera", player, 0, 4, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject boat = Root(roots, "rival boat");
		rival = Obj("runner", boat);
		rival.AddComponent<Runner>().track = tracks[0];
		// AdjustSpeedMovement records this speed in its Awake as the normal one, so 8 is the base;
		// a boost at the default 1.5 multiplier gives 12, which Run counts because it is above 8.
		rival.AddComponent<Movement>().speed = 8f;
		rival.AddComponent<AdjustSpeedMovement>();
		rival.AddComponent<BoatStandings>();
		body = Obj("body", rival);
		body.AddComponent<Rigidbody>();
		body.AddComponent<Boyancy>();
		body.AddComponent<BoatRotation>();
		Obj("Obstacles", body, 0, 1, -2);
		RunnerAIBoat ai = rival.AddComponent<RunnerAIBoat>();
		ai.boat = body.transform;
		ai.delayDropObstacles = 1f;

		// Built with Obj and no parent, the log is inactive and only reachable through the
		// factory's obstacles array.
		GameObject log = Obj("log");
		log.AddComponent<DropObstacles>();
		Root(roots, "obstacle factory").AddComponent<ObstacleFactory>().obstacles = new[] { log };

		indicators = Root(roots, "indicators");
		indicators.AddComponent<Indicators>();
		// ArrowOrientation turns only while its update flag is true, and it is left false here.
		Obj("arrow", indicators).AddComponent<ArrowOrientation>().target = rival.transform;
		GameObject police = Root(roots, "police audio");
		police.AddComponent<AudioSource>();
		police.AddComponent<SwampPoliceAudio>().clips = new[] { new AudioClip { name = "laugh" } };

		controller = Root(roots, "controller");
		controller.AddComponent<GameTimer>();
		controller.AddComponent<Scoring>();
		controller.AddComponent<StudCounter>();
		controller.AddComponent<SwampGameController>().introDuration = 1f;
	}

	// A track at (x, 0, z) laid along the arcs at the (x, z) pairs that follow.
	ArcTrack Track(string name, float x, float z, params float[] arcs)
	{
		GameObject go = Root(roots, name, x, 0, z);
		ArcTrack track = go.AddComponent<ArcTrack>();
		// Values come in (x, z) pairs at height 0: track0 passes 0, 25, 0, 50, giving two arcs at
		// (0, 0, 25) and (0, 0, 50).
		track.arcs = new Transform[arcs.Length / 2];
		for (int i = 0; i < arcs.Length; i += 2) track.arcs[i / 2] = Obj("arc", go, arcs[i], 0, arcs[i + 1]).transform;
		return track;
	}

	/// <summary>
	/// Each of tracks 0 to 3 gets one TrackJoint here; track4 gets none.
	/// </summary>
	static void Join(Track track, params Track[] connections)
	{
		track.joint = track.gameObject.AddComponent<TrackJoint>();
		track.joint.connections = connections;
	}

	public void Load() { Host.Load(roots.ToArray()); }

	public static void Run()
	{
		SwampRaceScene scene = new SwampRaceScene();
		scene.Load();
		Movement movement = scene.rival.GetComponent<Movement>();
		int boosts = 0;
		bool boosting = false;
		// At most 3000 frames of 0.02 s, or 60 simulated seconds; the loop stops early once the
		// player no longer has a CaptureBehaviour.
		for (int frame = 1; frame <= 60 * 50 && scene.player.GetComponent<CaptureBehaviour>() != null; frame++)
		{
			scene.Steer();
			Host.Step(0.02f);
			// Only the frame on which speed rises above 8 counts, so a boost lasting 2 s (100
			// frames) adds one.
			if (movement.speed > 8f && !boosting) boosts++;
			boosting = movement.speed > 8f;
			// Every 50 frames, once a simulated second.
			if (frame % 50 == 0) scene.Print(boosts);
		}
		scene.Print(boosts);
		Console.WriteLine("score {0}, studs {1}", Object.FindObjectOfType<Scoring>().total, Object.FindObjectOfType<StudCounter>().total);
	}

	// The player: turns toward the rival.
	void Steer()
	{
		Transform boat = player.transform;
		Vector3 to = (rival.transform.position - boat.position).normalized;
		// With the rival behind (negative dot), this steers fully at 1; otherwise Cross(...).y is
		// positive when the rival is to the right, and a rival 10° off gives about 0.17 × 3 =
		// 0.52.
		Host.SetAxis("Horizontal", Vector3.Dot(boat.forward, to) < 0f ? 1f : Mathf.Clamp(Vector3.Cross(boat.forward, to).y * 3f, -1f, 1f));
	}

	void Print(int boosts)
	{
		// The player has no Runner, so its BoatStandings picks the track with the nearest arc; the
		// rival's uses its Runner's track.
		BoatStandings us = player.GetComponent<BoatStandings>(), them = rival.GetComponent<BoatStandings>();
		Console.WriteLine("{0,5:F1}s  player: lane {1}, {2,5:F1} along  rival: lane {3}, {4,5:F1} along  boosts {5}  obstacles dropped {6}  laughs {7}",
			Time.time, us.IndexTrack, us.Distance, them.IndexTrack, them.Distance, boosts,
			Object.FindObjectsOfType(typeof(DropObstacles)).Length, Object.FindObjectOfType<SwampPoliceAudio>().GetComponent<AudioSource>().playCount);
	}
}
