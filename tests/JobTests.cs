/*
 * Runs the game's scenes end to end under xUnit, one test per job. Each test object sends console
 * output and the log into its own StringWriters, then starts the game on a new temp prefs file, so
 * every test begins on the main menu after one frame. Tests then drive the game with the same
 * typed commands as the host, find objects by name and check their state, the saved prefs or the
 * printed lines. The engine's state is static and shared, so parallel runs are turned off. Dispose
 * removes the prefs file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of the game, each starting the example's scenes afresh and driving them with its commands.</summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// A new file name per test, so saved levels or settings never carry over; a file that doesn't
	/// exist yet makes PlayerPrefs start empty, as on a first launch.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	/// <summary>
	/// output gathers the console lines (scene changes, opened URLs, gizmo spheres); log gathers
	/// Debug.Log, which is where the ad calls are written.
	/// </summary>
	readonly StringWriter output = new StringWriter(), log = new StringWriter();

	public JobTests()
	{
		// Redirected before Start so that the first scene line is captured too.
		Console.SetOut(output);
		Debug.log = log;
		Program.Start(prefs);
	}

	public void Dispose() { File.Delete(prefs); }

	static void Do(params string[] lines) { foreach (string line in lines) Program.Do(line); }
	static GameObject Find(string name) { return GameObject.Find(name); }
	static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	/// <summary>
	/// Reaches GameManager's methods directly, private ones included, without going through the UI.
	/// </summary>
	static void Message(string method, object value) { Find("GameManager").SendMessage(method, value); }

	/// <summary>Goes from the main menu through the level picker into the game at that level.</summary>
	static void Play(int level)
	{
		// Raises the unlocked level to at least level + 1 so that level's button is interactable,
		// and never lowers it: Play(2) on a fresh file sets 3.
		PlayerPrefs.SetInt("levelup", Math.Max(level + 1, PlayerPrefs.GetInt("levelup")));
		// The one-second wait lets the main menu's delayed switch to the picker happen, and 2.5
		// seconds covers the picker's delay and the loading scene.
		Do("click Play", "wait 1", "click " + level, "click Proceed", "wait 2.5");
		Assert.Equal("1", Application.loadedLevelName);
	}

	/// <summary>Reloads the game scene at another level, as Retry does.</summary>
	static void Restart(int level)
	{
		// Sets the chosen level directly, then queues scene "1" by name. Run(1) loads it at the
		// end of that frame and gives the new scene its first frame in the same call.
		PlayerPrefs.SetInt("myLevel", level);
		Application.LoadLevel("1");
		Program.Run(1);
	}

	[Fact]
	public void FirstLaunchSavesDefaultsPlaysMusicAndShowsTheToggles()
	{
		// A first launch should save sound 1, music 1 and levelup 2.
		Assert.Equal(new[] { 1, 1, 2 }, new[] { "sound", "music", "levelup" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.True(Get<AudioSource>("Music").isPlaying);
		Do("click Setting");
		Assert.True(Get<Toggle>("MusicToggle").isOn && Get<Toggle>("SoundToggle").isOn);
	}

	[Fact]
	public void RateMoreAndPrivacyOpenTheirLinks()
	{
		Do("click Rate", "click More", "click Setting", "click privacy");
		// Rate, More and privacy each print one "open URL:" line, so the count is 3.
		Assert.Equal(3, output.ToString().Split('\n').Count(l => l.StartsWith("open URL: http")));
		Assert.Contains("open URL: http://www.studio.example/games/privacypolicy.html", output.ToString());
	}

	[Fact]
	public void SettingAndAboutPanelsOpenAndClose()
	{
		Do("click Setting");
		// Find returns null for hidden objects, so !Find checks that a panel is closed.
		Assert.True(Find("Settings") && !Find("About"));
		Do("click about");
		Assert.True(Find("About") && !Find("Settings"));
		Do("click backToSetting");
		Assert.True(Find("Settings") && !Find("About"));
		Do("click BackToMenu");
		Assert.False(Find("Settings"));
	}

	[Fact]
	public void MusicTurnsOnAndOffEverywhereAndLastsToTheNextStart()
	{
		// The toggle starts on, so one click turns the music off.
		Do("click Setting", "click MusicToggle");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.False(Get<AudioSource>("Music").isPlaying);
		// Reloads the main menu on the same prefs file, to check that the saved setting survives a
		// restart.
		Program.Start(prefs);
		Assert.False(Get<AudioSource>("Music").isPlaying);
		Do("click Play", "wait 1", "click MusicToggle");
		Assert.True(Get<Toggle>("MusicToggle").isOn && Get<AudioSource>("Music").enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Do("click MusicToggle");
		Assert.False(Get<AudioSource>("Music").enabled);
		Do("click 1", "click Proceed", "wait 2.5", "click PlayMusic");
		Assert.True(Get<AudioSource>("Music").isPlaying);
	}

	[Fact]
	public void ClickSoundsPlayOnlyWhileSoundIsOn()
	{
		// A fresh main menu, so the UI's play count starts again from 0.
		Program.Start(prefs);
		Do("click Setting");
		Assert.Equal(1, Get<AudioSource>("UI").plays);
		Do("click SoundToggle", "click about");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		// With sound off, the click on about adds no play.
		Assert.Equal(1, Get<AudioSource>("UI").plays);
	}

	[Fact]
	public void PlayShowsAnAdThenOpensTheLevelPickerAfterASecond()
	{
		// 0.9 seconds is Math.Round(0.9 × 60) = 54 frames, which is still short of the one-second
		// switch; the next 0.1 adds 6 more frames.
		Do("click Play", "wait 0.9");
		Assert.Contains("AdsManager: ShowInterstitial", log.ToString());
		Assert.Equal(0, Application.loadedLevel);
		Do("wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LevelPickerOpensOnlyUnlockedLevelsAndGoesThroughLoadingToTheGame()
	{
		Do("click Play", "wait 1", "click 2");
		// On a first launch only level 1 is unlocked. Button 2 is not interactable, so its click
		// is ignored and myLevel stays 0.
		Assert.False(Get<Button>("2").interactable);
		Assert.Equal(0, PlayerPrefs.GetInt("myLevel"));
		Do("click 1");
		Assert.Equal(1, PlayerPrefs.GetInt("myLevel"));
		Assert.True(Find("LevelPic1") && !Find("LevelDefPic"));
		Do("click Back");
		Assert.Contains("AdsManager: HideBanner", log.ToString());
		Assert.Equal(0, Application.loadedLevel);
		// Proceed shows an ad and waits. At 2.4 seconds the picker is still loaded.
		Do("click Play", "wait 1", "click Proceed", "wait 2.4");
		Assert.Contains("AdsManager: ShowUnityAd", log.ToString());
		Assert.Equal(1, Application.loadedLevel);
		Do("wait 0.1");
		// Loading's Start asks for "1" in its first frame, so both scene lines come from the same
		// wait command, one right after the other.
		Assert.Contains("scene 2 \"loading\"\nscene 3 \"1\"", output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void EachLevelSetsItsSpawnBarsGroupsAndSwapButton()
	{
		// The EnemyHealth value expected for levels 1 to 7.
		int[] targets = { 6, 7, 11, 12, 13, 15, 7 };
		Play(1);
		for (int level = 1; level <= 7; level++)
		{
			Restart(level);
			// Level 1 leaves the player at the origin, where Game creates it; every other level
			// puts the player on the PlayerPoint with the same number.
			Vector3 spawn = level == 1 ? new Vector3(0, 0, 0) : Find("PlayerPoint" + level).transform.position;
			Assert.Equal(spawn.ToString(), Find("player").transform.position.ToString());
			// Exactly one of Level0 to Level7 is shown: the one matching the level.
			Assert.Equal(new[] { level }, Enumerable.Range(0, 8).Where(n => Find("Level" + n)));
			Assert.Equal(level < 5 ? 300 : 400, Get<Slider>("PlayerHealth").value);
			Assert.Equal(Get<Slider>("PlayerHealth").value, Get<GameManager>("GameManager").health);
			Assert.Equal(targets[level - 1], Get<Slider>("EnemyHealth").value);
			string groups = string.Concat(new[] { "Military-1&2", "Military-3&4", "Military-5&6" }.Select(g => Find(g) ? "x" : "-"));
			// x marks a shown group and - a hidden one. Levels 1 and 2 use the first group, 3 and
			// 4 the second, 5 and 6 the third, and level 7 uses all three.
			Assert.Equal(new[] { "x--", "x--", "-x-", "-x-", "--x", "--x", "xxx" }[level - 1], groups);
			// The cast uses Object's bool conversion, so a swap button that Find can't see gives
			// false.
			Assert.Equal(level != 1 && level != 3, (bool)Find("swap"));
		}
	}

	[Fact]
	public void EnemiesPatrolOnTheTerrainThenTurnFireAndDrainHealthUntilGameOver()
	{
		Play(1);
		// Find returns the first active Rifler in object order: enemy 0 of the first group, at (0,
		// 7.2, 60), whose patrol runs straight down z toward the player at the origin.
		GameObject rifler = Find("Rifler");
		Vector3 start = rifler.transform.position;
		Do("wait 1");
		Assert.False(rifler.GetComponent<wayPoints1>().isPlayerInRange);
		Assert.Equal("Walking", rifler.GetComponent<Animation>().clip);
		// At 3 units a second, one second moves it about 3 along z, which is more than 2.5.
		Assert.True(start.z - rifler.transform.position.z > 2.5f);
		// It is about 60 away and sees within 40, so it needs about 20 units, close to 6.7
		// seconds; 8 seconds in all puts it in range.
		Do("wait 7");
		Assert.True(rifler.GetComponent<wayPoints1>().isPlayerInRange);
		Assert.Equal(Quaternion.LookRotation(Find("player").transform.position - rifler.transform.position).ToString(), rifler.transform.rotation.ToString());
		Assert.Equal("Fire_standing", rifler.GetComponent<Animation>().clip);
		Assert.Equal(5, rifler.GetComponent<ParticleSystem>().emissionRate);
		Assert.True(rifler.GetComponent<AudioSource>().plays > 0);
		Assert.True(Get<Slider>("PlayerHealth").value < 300);
		// A ray from an enemy enters this radius-5 sphere before it reaches the player's radius-2
		// one, so Raycast reports the cover. Health must therefore hold for the next second.
		GameObject cover = new GameObject("Cover");
		cover.AddComponent<Collider>().radius = 5;
		cover.transform.position = Find("player").transform.position;
		float health = Get<Slider>("PlayerHealth").value;
		Do("wait 1");
		Assert.Equal(health, Get<Slider>("PlayerHealth").value);
		cover.SetActive(false);
		Do("wait 30");
		Assert.True(Find("GameOver") && Time.timeScale == 0);
		GameObject gunner = Find("Gunner");
		// MoveOnTerrian is expected to keep the Gunner's height on the terrain's surface.
		Assert.Equal(Terrain.activeTerrain.SampleHeight(gunner.transform.position), gunner.transform.position.y);
	}

	[Fact]
	public void AircraftLoopTheirWaypointsWithCannonsOnlyNearThePlayer()
	{
		Play(1);
		// At level 1 the other groups are already hidden, so this leaves the two aircraft as the
		// only active enemies.
		Find("Military-1&2").SetActive(false);
		JetAI fighter = Get<JetAI>("Fighter"), helicopter = Get<JetAI>("Model_Helicopters_Transport");
		string route = "0";
		bool[] cannonSeen = new bool[2];
		for (int second = 0; second < 45; second++)
		{
			Do("wait 1");
			string point = Array.IndexOf(fighter.destination, fighter.currentPoint).ToString();
			// Adds a digit only when the fighter's current point changes. "01230" means it visited
			// all four corners in order and came back to 0 within the 45 seconds.
			if (!route.EndsWith(point)) route += point;
			foreach (JetAI jet in new[] { fighter, helicopter })
			{
				bool near = Vector3.Distance(jet.transform.position, Find("player").transform.position) <= jet.JetDistance;
				// The cannon must be shown exactly while the craft is within its JetDistance of
				// the player.
				Assert.Equal(near, jet.Cannon.activeSelf);
				cannonSeen[jet == fighter ? 0 : 1] |= near;
			}
		}
		Assert.Equal("01230", route);
		Assert.True(cannonSeen[0] && cannonSeen[1]);
	}

	[Fact]
	public void ShotEnemiesDieAndTheTargetCompletesTheLevel()
	{
		Play(1);
		Do("aim Rifler", "fire");
		GameObject rifler = Find("Rifler");
		// One shot of 15 damage on 20 hit points leaves 5.
		Assert.Equal(5, rifler.GetComponent<MoveOnTerrian>().hp);
		Do("fire");
		Assert.False(rifler);
		// The template body sits under an inactive parent, so this finds a copy that was left
		// where the Rifler died.
		Assert.True(Find("DeadBody"));
		// The level's target of 6 falls to 5 after one kill.
		Assert.Equal(5, Get<Slider>("EnemyHealth").value);
		// The group holds Rifler, Gunner and Jeep, twice each, and then one more Rifler. Five more
		// kills at two shots each bring the total to the target of 6, which unlocks level 3.
		foreach (string enemy in new[] { "Gunner", "Jeep", "Rifler", "Gunner", "Jeep" }) Do("aim " + enemy, "fire", "fire");
		Assert.Equal(3, PlayerPrefs.GetInt("levelup"));
		// The LevelUp panel appears 3 seconds after the last kill: not at 2.8, but by 3.0.
		Do("wait 2.8");
		Assert.False(Find("LevelUp"));
		Do("wait 0.2");
		Assert.True(Find("LevelUp"));
		Do("wait 0.5");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(6, PlayerPrefs.GetInt("TotalKills"));
	}

	[Fact]
	public void SwapShowsThePlayersOtherGun()
	{
		Play(2);
		Do("click swap");
		Assert.True(Find("Sniper") && !Find("Rifle"));
		Do("click swap");
		Assert.True(Find("Rifle") && !Find("Sniper"));
	}

	[Fact]
	public void PauseStopsTimeAndBlocksFiringUntilResumeRetryOrMain()
	{
		Play(1);
		// While paused, the shot must do no damage and Escape must not quit.
		Do("click Pause", "aim Rifler", "fire", "key Escape");
		Assert.True(Find("PauseMenu") && Time.timeScale == 0);
		Assert.Equal(20, Get<MoveOnTerrian>("Rifler").hp);
		Assert.False(Application.quitRequested);
		Do("click Resume");
		Assert.True(!Find("PauseMenu") && Time.timeScale == 1);
		int loads = Engine.loads;
		Do("click Pause", "click Retry");
		Assert.Equal(loads + 1, Engine.loads);
		Assert.Equal("1", Application.loadedLevelName);
		Do("click Pause", "click Main");
		// Main on the pause menu leads to the level picker, scene 1.
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void GameOverOpensUnderTwentyHealthAndOffersRetryAndMain()
	{
		Play(1);
		// 280 taken from 300 leaves 20, which is not under twenty. Another 0.5 leaves 19.5, which
		// is.
		Message("CalculatePlayerHealth", 280f);
		Do("wait 1");
		Assert.False(Find("GameOver"));
		Message("CalculatePlayerHealth", 0.5f);
		Do("wait 0.5");
		Assert.True(Find("GameOver") && Time.timeScale == 0);
		int loads = Engine.loads;
		Do("click Retry");
		Assert.Equal(loads + 1, Engine.loads);
		Assert.True(!Find("GameOver") && Time.timeScale == 1);
		Message("CalculatePlayerHealth", 290f);
		Do("click Main");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelUpMenuGoesToThePickerMainMenuOrRetries()
	{
		foreach (int level in new[] { 1, 7 })
		{
			Play(level);
			// Each call gives the level's full target at once: 6 kills for level 1 and 7 for level
			// 7.
			Message("TotalKill", level == 1 ? 6 : 7);
			Do("wait 3.5", "click Next");
			Assert.Equal(1, Application.loadedLevel);
			// Back returns to the main menu, so the next Play starts from there.
			Do("click Back");
		}
		Play(1);
		Message("TotalKill", 6);
		Do("wait 3.5", "click Retrys");
		// Retrys reloads the same level with its group shown and time running again.
		Assert.True(Find("Level1") && !Find("LevelUp") && Time.timeScale == 1);
		Message("TotalKill", 6);
		Do("wait 3.5", "click Main");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void EscapeQuitsOnlyOnTheMainMenu()
	{
		Play(1);
		Do("key Escape");
		Assert.False(Application.quitRequested);
		Program.Start(prefs);
		// Only here, on a fresh main menu, does Escape request a quit.
		Do("key Escape");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void GizmosDrawRedAndYellowMarkers()
	{
		Play(1);
		Do("gizmos");
		// Helicopter corner 0 draws a red sphere of radius 0.25, and fighter corner 2 a yellow one
		// of radius 1.
		Assert.Contains("gizmo sphere red at (-90.00, 30.00, -90.00) radius 0.25", output.ToString());
		Assert.Contains("gizmo sphere yellow at (150.00, 50.00, 150.00) radius 1", output.ToString());
	}

	[Fact]
	public void KillTargetsAndUnlocksFollowTheLevelRules()
	{
		int[] targets = { 6, 7, 12, 13, 13, 15, 7 };
		Play(1);
		for (int level = 1; level <= 7; level++)
		{
			// Each level starts as the newest one unlocked. For level 3 (target 12), 11 kills
			// leave levelup at 4, and the twelfth raises it to 5.
			PlayerPrefs.SetInt("levelup", level + 1);
			Restart(level);
			Message("TotalKill", targets[level - 1] - 1);
			Assert.Equal(level + 1, PlayerPrefs.GetInt("levelup"));
			Message("TotalKill", 1);
			Assert.Equal(level + 2, PlayerPrefs.GetInt("levelup"));
		}
		// After level 7, levelup is 9. Completing level 1 again must leave it at 9.
		Restart(1);
		Message("TotalKill", 6);
		Assert.Equal(9, PlayerPrefs.GetInt("levelup"));
	}
}
