// The example does the engine's part and no more: it builds a minigame's objects as its scene would
// hold them, loads them through the stand-in's host, gives the player input, runs frames and prints
// what the game shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		switch (args.Length > 0 ? args[0] : "")
		{
			case "treasure": TreasureHuntScene.Run(); return 0;
			case "swamp": SwampRaceScene.Run(); return 0;
			default: Console.WriteLine("usage: dotnet run --project example -- treasure|swamp"); return 1;
		}
	}
}

// What a scene file would hold: objects built inactive, then loaded together.
public static class SceneObjects
{
	// An inactive root, or a child of parent, at that world position.
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent == null) go.SetActive(false); else go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Root(List<GameObject> roots, string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = Obj(name, null, x, y, z);
		roots.Add(go);
		return go;
	}

	public static T Trigger<T>(GameObject go, float radius) where T : Component
	{
		Collider collider = go.AddComponent<Collider>();
		collider.isTrigger = true;
		collider.radius = radius;
		return go.AddComponent<T>();
	}
}
