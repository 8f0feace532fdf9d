// A console host that does the engine's part: it builds a scene's objects as that scene would
// hold them, runs frames, follows the scene loads that the scripts ask for, and takes the
// player's part from commands on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static List<GameObject> Scene = new List<GameObject>();
	static string sceneName;

	public static void Main(string[] args)
	{
		Load(args.Length > 0 ? args[0] : "Level01");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float seconds = 0f;
			switch (words.Length > 0 ? words[0] : "")
			{
				case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
					Wait(seconds);
					break;
				case "hunt":
					Hunt();
					break;
				case "die":
					foreach (GameObject o in Scene)
					{
						PlayerHealth health = o.GetComponent<PlayerHealth>();
						if (health)
							health.currentHealth = 0;
					}
					break;
				case "escape":
					Input.heldKeys.Add(KeyCode.Escape);
					Frame();
					Input.heldKeys.Remove(KeyCode.Escape);
					break;
				case "replay":
					Send("Replay_Click");
					Follow();
					break;
				case "menu":
					Send("Menu_Click");
					Follow();
					break;
				case "load" when words.Length == 2:
					Load(words[1]);
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
			Send("OnGUI");
			foreach (GameObject o in Scene)
			{
				Text text = o.GetComponent<Text>();
				if (text)
					Console.WriteLine(text.text);
			}
		}
	}

	/// <summary>
	/// Drops the old scene's objects, builds the new scene's and starts them.
	/// </summary>
	public static void Load(string name)
	{
		Application.LoadLevel(name);
		sceneName = name;
		Console.WriteLine("scene " + name);
		Scene = new List<GameObject>();
		GameObject manager = new GameObject(), spawner = new GameObject(), player = new GameObject();
		switch (name)
		{
			case "Level01":
				GameManager manager1 = manager.AddComponent<GameManager>();
				manager1.Spawner = spawner;
				manager1.Player = player;
				player.AddComponent<GameOver>().playerHealth = player.AddComponent<PlayerHealth>();
				break;
			case "Level02":
				GameManager2 manager2 = manager.AddComponent<GameManager2>();
				manager2.Spawner = spawner;
				manager2.Player = player;
				player.AddComponent<GameOver2>().playerHealth = player.AddComponent<PlayerHealth>();
				break;
			case "Level03":
				GameManager3 manager3 = manager.AddComponent<GameManager3>();
				manager3.Spawner = spawner;
				manager3.Player = player;
				player.AddComponent<GameOver3>().playerHealth = player.AddComponent<PlayerHealth>();
				break;
			case "Level04":
				GameManager4 manager4 = manager.AddComponent<GameManager4>();
				manager4.Spawner = spawner;
				manager4.Player = player;
				player.AddComponent<GameOver4>().playerHealth = player.AddComponent<PlayerHealth>();
				break;
			case "GameOver":
				manager.AddComponent<GameOverManager>().ScoreText = manager.AddComponent<Text>();
				break;
			case "GameOver2":
				manager.AddComponent<GameOverManager2>().ScoreText = manager.AddComponent<Text>();
				break;
			case "GameOver3":
				manager.AddComponent<GameOverManager3>().ScoreText = manager.AddComponent<Text>();
				break;
			default:
				return;
		}
		if (player.GetComponent<PlayerHealth>())
		{
			manager.AddComponent<AdmobManager>();
			player.AddComponent<AdmobManager>();
			Scene.AddRange(new[] { manager, spawner, player });
		}
		else
		{
			Scene.Add(manager);
		}
		Send("Start");
	}

	/// <summary>
	/// The player hunts one cube of the current mode.
	/// </summary>
	public static void Hunt()
	{
		switch (sceneName)
		{
			case "Level01": GameManager.HuntedCount++; break;
			case "Level02": GameManager2.HuntedCount2++; break;
			case "Level03": GameManager3.HuntedCount3++; break;
			case "Level04": GameManager4.HuntedCount4++; break;
			default: Console.WriteLine("nothing to hunt in " + sceneName); break;
		}
	}

	/// <summary>
	/// Runs frames for that many seconds, or until a scene loads.
	/// </summary>
	public static void Wait(float seconds)
	{
		for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
		{
			if (Frame())
				return;
		}
	}

	/// <summary>
	/// One frame; true when it loaded a scene.
	/// </summary>
	public static bool Frame()
	{
		Send("Update");
		Send("FixedUpdate");
		return Follow();
	}

	public static void Send(string methodName)
	{
		foreach (GameObject o in Scene)
			o.SendMessage(methodName);
	}

	static bool Follow()
	{
		if (Application.loadedLevelName == sceneName)
			return false;
		Load(Application.loadedLevelName);
		return true;
	}
}
