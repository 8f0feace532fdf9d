/*
 * Drives the game's scenes through the example host and checks what the scripts leave behind. Each
 * test resets PlayerPrefs, the frame step and the held keys, sends console output into a buffer,
 * then loads a level, hunts and steps frames. It then checks the loaded level name, the HUD lines,
 * the saved prefs and the ad lines in the buffer. The console is both the HUD and the ad log, so
 * Hud clears the buffer before it draws.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scripts share static state (hunted counts, PlayerPrefs, the loaded level).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scenes are built and run by the example host, as the engine would: GameObjects,
// AddComponent, SendMessage("Start"), then frames.
public class GameTests : IDisposable
{
	/// <summary>
	/// Indexed by the Theory's mode argument, so index 0 is the Level01 key; the win test expects
	/// only its own mode's entry to change.
	/// </summary>
	static readonly string[] Keys = { "rbtlvlcomplate", "rbtlvlcomplate2", "rbtlvlcomplate3", "rbtlvlcomplate4" };
	/// <summary>
	/// Read once, before any constructor redirects the console, so Dispose can put back the real
	/// output.
	/// </summary>
	static readonly TextWriter stdout = Console.Out;
	readonly StringWriter console = new StringWriter();

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		// A test sets a 61 s step, so this is reset here; at 0.02 s, Wait(1f) runs round(1 / 0.02)
		// = 50 frames.
		Time.deltaTime = 0.02f;
		Input.heldKeys.Clear();
		Console.SetOut(console);
	}

	public void Dispose()
	{
		Console.SetOut(stdout);
	}

	string Hud()
	{
		// Dropping earlier text keeps only this OnGUI's labels, but it also drops earlier ad
		// lines, so Ads afterwards counts only what came later.
		console.GetStringBuilder().Clear();
		Program.Send("OnGUI");
		return console.ToString();
	}

	// A slow frame: the engine runs several fixed steps before a scene that one of them loads
	// replaces this one.
	static void SlowFrame(int fixedSteps)
	{
		// Starts at 1 because Program.Frame sends one FixedUpdate itself: SlowFrame(5) sends four
		// here plus one there. A level loaded by any of them is built only when Frame's Follow
		// runs at the end.
		for (int step = 1; step < fixedSteps; step++)
			Program.Send("FixedUpdate");
		Program.Frame();
	}

	int Ads()
	{
		return Regex.Matches(console.ToString(), "ad: AdMob interstitial").Count;
	}

	[Fact]
	public void RoundStartsFromTheSavedLevelAndTheHudShowsIt()
	{
		PlayerPrefs.SetInt("rbtlvlcomplate", 4);
		GameManager.HuntedCount = 3;
		Program.Load("Level01");

		// Load adds manager, spawner and player in that order, so index 1 is the spawner and index
		// 2 the player.
		Vector3 spawner = Program.Scene[1].transform.position, player = Program.Scene[2].transform.position;
		Assert.Equal((277f, 2f, 483f), (spawner.x, spawner.y, spawner.z));
		Assert.Equal((320f, 1.5f, 352f), (player.x, player.y, player.z));
		Assert.Equal((0, 4, 7, 3.75f), (GameManager.HuntedCount, GameManager.TargetHuntingCount, GameManager.EnemyIdleTime, GameManager.EnemySpeed));
		Program.Hunt();
		Assert.Equal("LEVEL 4\nREMAINED 75\nTARGET (1/4)\n", Hud());
	}

	[Theory]
	[InlineData(0, "Level01", "WinLevel")]
	[InlineData(1, "Level02", "WinLevel2")]
	[InlineData(2, "Level03", "WinLevel3")]
	[InlineData(3, "Level04", "WinLevel4")]
	public void WinSavesTheNextLevelUnderTheModesKeyAfterTheWait(int mode, string level, string winScene)
	{
		PlayerPrefs.SetInt(Keys[mode], 1);
		PlayerPrefs.SetInt("High Score", 5);
		Program.Load(level);
		Program.Hunt();
		Program.Wait(1f);
		Assert.Equal(level, Application.loadedLevelName);
		Assert.DoesNotContain("ad:", console.ToString());

		SlowFrame(5);
		Assert.Equal(winScene, Application.loadedLevelName);
		Assert.Equal(1, Ads());
		Assert.Equal(5, PlayerPrefs.GetInt("High Score", -1));
		for (int other = 0; other < Keys.Length; other++)
			Assert.Equal(other == mode ? 2 : -1, PlayerPrefs.GetInt(Keys[other], -1));
	}

	[Theory]
	[InlineData("Level01", "GameOver")]
	[InlineData("Level02", "GameOver2")]
	[InlineData("Level03", "GameOver3")]
	[InlineData("Level04", "GameOver4")]
	public void TimeOutLoadsTheGameOverSceneAfterTheWait(string level, string gameOverScene)
	{
		Program.Load(level);
		// 60.9 / 0.02 gives 3045 frames, which the test expects to stay inside the level.
		Program.Wait(60.9f);
		Assert.Equal(level, Application.loadedLevelName);

		SlowFrame(10);
		Assert.Equal(gameOverScene, Application.loadedLevelName);
		Assert.Equal(1, Ads());
	}

	[Fact]
	public void TimeOutOnTheStepOfTheLastHuntIsALoss()
	{
		Program.Load("Level01");
		Program.Hunt();
		// One 61 s frame covers the whole round, so the hunt and the timeout land on the same
		// step; the test expects that to count as a loss.
		Time.deltaTime = 61f;
		Program.Frame();
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(0, "LEVEL 1\nREMAINED 60\nTARGET (0/1)\n")]
	[InlineData(25, "LEVEL 25\nREMAINED 280\nTARGET (0/15)\n")]
	public void StoredZeroIsLevelOneAndLevelsPastTheTablePlayTheLastRow(int stored, string hud)
	{
		PlayerPrefs.SetInt("rbtlvlcomplate", stored);
		Program.Load("Level01");
		Assert.Equal(hud, Hud());
	}

	[Theory]
	[InlineData("Level01", "GameOver")]
	[InlineData("Level02", "GameOver2")]
	[InlineData("Level03", "GameOver3")]
	[InlineData("Level04", "GameOver4")]
	public void HealthGoneEndsTheRoundAndEscapeLeavesForTheMenu(string level, string gameOverScene)
	{
		Program.Load(level);
		Input.heldKeys.Add(KeyCode.Escape);
		Program.Frame();
		Assert.Equal("Levels", Application.loadedLevelName);
		Assert.DoesNotContain("ad:", console.ToString());

		Input.heldKeys.Clear();
		Program.Load(level);
		Program.Frame();
		Assert.Equal(level, Application.loadedLevelName);
		Program.Scene[2].GetComponent<PlayerHealth>().currentHealth = 0;
		Program.Frame();
		Assert.Equal(gameOverScene, Application.loadedLevelName);
		Assert.Contains("ad: AdMob interstitial", console.ToString());
	}

	[Theory]
	[InlineData("Level01", "GameOver")]
	[InlineData("Level02", "GameOver2")]
	[InlineData("Level03", "GameOver3")]
	public void GameOverScreenShowsTheScoreReplaysAndGoesToTheMenu(string level, string gameOverScene)
	{
		Program.Load(level);
		Program.Hunt();
		Program.Load(gameOverScene);
		Assert.Equal(" SCORE : 1/1", Program.Scene[0].GetComponent<UnityEngine.UI.Text>().text);

		// Send runs no Follow, so both clicks reach the same game-over manager. The first is
		// expected to show the fetched video and the second an interstitial.
		Program.Send("Replay_Click");
		Program.Send("Replay_Click");
		Assert.Equal(level, Application.loadedLevelName);
		Assert.EndsWith("ad: Heyzap video\nad: Heyzap interstitial\n", console.ToString());

		Program.Send("Menu_Click");
		Assert.Equal("Levels", Application.loadedLevelName);
	}
}
