using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One engine, one game: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ does (its scenes, its commands) and reads what the scripts did.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();

	protected GameTest() { Console.SetOut(log); }

	protected static void Boot(bool android = false)
	{
		NewProcess();
		if (android) Host.Platform = RuntimePlatform.Android;
		Scenes.Register();
		Host.LoadScene("Intro");
		Host.Run(0.2f);
	}

	// What a fresh start of the program has: a new engine and the game's statics at their start values.
	protected static void NewProcess()
	{
		Host.Reset();
		GameManager.videoAvailable = false;
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Assert.Null(Program.Run(command));
	}

	// Main menu, then plane selection: M346 = 0, Drone = 1, Stealth = 2; Play and the fade.
	protected static void Fly(int plane = 0)
	{
		Boot();
		Do("click play");
		for (int i = 0; i < plane; i++) Do("key RightArrow");
		Do("click SPlay", "wait 1.2");
	}

	protected static GUIManager Gui { get { return GUIManager.instance; } }
	protected static GameManager Game { get { return GameManager.instance; } }
	protected static EnemyManager Enemies { get { return EnemyManager.instance; } }
	protected static Transform Jet { get { return Enemies.player; } }
	protected static AudioSource Source(int index) { return AudioManager.instance.GetComponents<AudioSource>()[index]; }

	protected static T Private<T>(object o, string field)
	{
		return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	protected static Enemy[] AllEnemies()
	{
		return Private<Enemy[]>(Enemies, "listEnemy").Concat(Private<Enemy[]>(Enemies, "listEnemy02")).ToArray();
	}

	// The first flying enemy, put straight ahead of the jet.
	protected static Enemy EnemyAhead(float distance)
	{
		Enemy enemy = AllEnemies().First(e => e.enabled);
		enemy.transform.position = Jet.position + new Vector3(0, 0, distance);
		return enemy;
	}

	protected int Count(string text)
	{
		string all = log.ToString();
		int count = 0;
		for (int i = all.IndexOf(text); i >= 0; i = all.IndexOf(text, i + 1)) count++;
		return count;
	}
}
