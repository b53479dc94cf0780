/*
 * Base for the tests: its constructor empties the static scene and resets the engine, prefs and
 * AcceptButton.MissionNo before each test. Its helpers build collider-carrying objects and a
 * player, and capture console output.
 */
using System;
using System.IO;
using Invector;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each from a cleared scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest()
	{
		Scene.Reset();
		// MissionNo is static and keeps whatever trigger the previous test entered; left alone, a
		// later Accept would act on that mission.
		AcceptButton.MissionNo = 0;
	}

	protected static GameObject Make(string name, string tag = "Untagged")
	{
		var obj = new GameObject(name) { tag = tag };
		// Touch passes the other object's Collider, so an object without one would hand scripts
		// null.
		obj.AddComponent<Collider>();
		return obj;
	}

	protected static vCharacter Player(float health = 100)
	{
		var player = Make("Player", "Player").AddComponent<vCharacter>();
		player.maxHealth = 100;
		player.currentHealth = health;
		return player;
	}

	protected static string Output(Action action)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		// The console is restored in finally so that a throwing action doesn't leave later output
		// captured.
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
