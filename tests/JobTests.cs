/*
 * Each test resets the static state the player shares (prefs, time scale, audio listener and quit
 * flag), sends the console to its own writer and boots the menu. It then drives the game with the
 * same commands a player types and checks scene objects, prefs and printed lines. Tests run one at
 * a time because they all share that static state. Waits are counted in 1/60 s frames, so a timing
 * is checked by waiting just short of a threshold and then just past it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// Each job through the example's scenes and the stand-in's frames; each test starts from fresh prefs
// and a freshly loaded Main Menu.
public class JobTests
{
	/// <summary>
	/// Collects everything printed during one test, which the checks on the analytics line and the
	/// opened links read.
	/// </summary>
	private readonly StringWriter output = new StringWriter();
	public JobTests()
	{
		PlayerPrefs.values.Clear();
		Time.timeScale = 1f;
		AudioListener.pause = false;
		AudioListener.volume = 1f;
		Application.hasQuit = false;
		Console.SetOut(this.output);
		Player.Boot();
	}
	private static void Run(params string[] lines) => Array.ForEach(lines, Player.Do);
	/// <summary>
	/// Unlike the tap command, this also finds inactive objects, so tests can check activeSelf on
	/// hidden panels.
	/// </summary>
	private static GameObject Find(string name) => GameObject.scene.Find(o => o.name == name);
	private static string Text(string name) => Find(name).GetComponent<TextMesh>().text;
	private static float Alpha(string name) => Find(name).GetComponent<SpriteRenderer>().color.a;
	/// <summary>
	/// Looked up afresh each time, because a reload replaces the host object.
	/// </summary>
	private static touchrace Game => Find("touchrace").GetComponent<touchrace>();
	// A level just after its countdown, with the controls showing.
	private static void Play(int level)
	{
		// 4.5 s is 270 frames, and J7 shows the controls are up by then.
		Run("set Level " + level, "load Level" + level, "wait 4.5");
	}
	[Fact]
	public void J1_FanTurns1000DegreesASecondAboutY()
	{
		Run("wait 1");
		Vector3 angles = Find("fan").transform.eulerAngles;
		// After 60 frames of 1/60 s at 1000 degrees a second, the angle is compared to one decimal
		// place.
		Assert.Equal(1000f, angles.y, 1f);
		Assert.Equal(0f, angles.x + angles.z);
	}
	[Fact]
	public void J2_MenuKeepsTheScreenAwakeAndEscapeQuits()
	{
		// Set to zero first, so the -1 can only come from loading the menu.
		Screen.sleepTimeout = 0;
		Run("load Main Menu");
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.False(Application.hasQuit);
		Run("key escape");
		Assert.True(Application.hasQuit);
	}
	[Fact]
	public void J3_PlayGoesToLevel1WithNoWinElseToLevelSelection()
	{
		Run("tap play");
		Assert.Equal("Level1", Application.loadedLevelName);
		foreach (string key in new[] { "Vehicle", "Level", "First0", "UnlockedLevel" })
		{
			Assert.Equal(1, PlayerPrefs.GetInt(key));
		}
		// With ACU set, the same tap goes to Level Selection instead.
		Run("set ACU 1", "load Main Menu", "tap play");
		Assert.Equal("Level Selection", Application.loadedLevelName);
	}
	[Fact]
	public void J4_VolumeTogglesMute()
	{
		Run("tap Volume");
		Assert.Equal(1, PlayerPrefs.GetInt("audio"));
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Find("pause").activeSelf);
		Assert.False(Find("unpause").activeSelf);
		Run("tap Volume");
		Assert.Equal(0, PlayerPrefs.GetInt("audio"));
		Assert.False(AudioListener.pause);
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(Find("pause").activeSelf);
		Assert.True(Find("unpause").activeSelf);
	}
	[Fact]
	public void J5_LinksOpenTheirAddresses()
	{
		Run("tap rate", "tap moreGames", "load Level1", "wait 0.1", "set GameOver wrong", "wait 0.1", "tap rateus", "tap FB");
		string rate = "open https://play.google.com/store/apps/details?id=com.example.sniper&hl=en\n";
		Assert.Contains(rate + "open https://play.google.com/store/search?q=examplestudio\n", this.output.ToString());
		// EndsWith shows that the FB link was the last line printed, right after the rate link
		// from rateus.
		Assert.EndsWith(rate + "open https://www.facebook.com/examplegamespage\n", this.output.ToString());
	}
	[Fact]
	public void J6_StartSetsARandomMission()
	{
		// Score and headshots start non-zero, so the last check shows that starting the level
		// resets them.
		Run("set GamePlayScore 9", "set headshots 3", "set Level 2", "load Level2", "wait 0.1");
		int type = PlayerPrefs.GetInt("headshotORnot");
		int count = PlayerPrefs.GetInt("EnemyCount");
		// Mission type 0 allows 3 to 7 enemies at 22 s each, and any other type 5 to 14 at 14 s
		// each; 4 head-shot enemies, for example, read in 88 sec.
		Assert.InRange(count, type == 0 ? 3 : 5, type == 0 ? 7 : 14);
		Assert.Equal(type == 0 ? "Shoot " + count + " enemies with head shots in " + count * 22 + " sec" : "Shoot " + count + " enemies in " + count * 14 + " sec", Text("missionObjective"));
		Assert.Equal("0 / " + count, Text("totalDeer"));
		Assert.Equal(count.ToString(), Text("deerLeft"));
		Assert.Equal(0, PlayerPrefs.GetInt("GamePlayScore") + PlayerPrefs.GetInt("headshots"));
		Assert.Contains("analytics: Level2\n", this.output.ToString());
	}
	[Fact]
	public void J7_CountdownThenTheTimer()
	{
		// The half second offsets each one-second wait, so the countdown is read at 1.5, 2.5 and
		// 3.5 s, in the middle of each step.
		Run("load Level1", "wait 0.5");
		foreach (string shown in new[] { "2", "1", "KILL !" })
		{
			Run("wait 1");
			Assert.Equal(shown, Text("_CountDown"));
		}
		int time = Game.time;
		Run("wait 1");
		Assert.False(Find("_CountDown").activeSelf || Find("back_ground").activeSelf || Find("missionObjective").activeSelf);
		Assert.True(Find("shoot").activeInHierarchy && Find("timeRemaining").activeInHierarchy);
		Run("wait 2");
		Assert.Equal((time - 2).ToString(), Text("timeRemaining"));
	}
	[Fact]
	public void J8_TimesUpStopsTheTimer()
	{
		Play(1);
		// The longest mission is 14 enemies at 14 s, which is 196 s, so 200 more seconds always
		// runs the clock out.
		Run("wait 200");
		Assert.Equal(0, Game.time);
		Assert.Equal("TimesUp", PlayerPrefs.GetString("GameOver"));
		Assert.True(Find("timesUp").activeInHierarchy);
		Assert.False(Find("nexti").activeSelf);
	}
	[Fact]
	public void J9_LevelCompletedAddsTheEarningsOnceAndCountsTheWin()
	{
		Play(1);
		// EnemyCount 0 ends the level as completed, and totalText is TotalEarning 10 plus
		// GamePlayScore 31.
		Run("set GamePlayScore 31", "set headshots 2", "set TotalEarning 10", "set TRWCount 4", "set UnlockedLevel 1", "set EnemyCount 0", "wait 0.1");
		Assert.True(Find("completed").activeInHierarchy);
		Assert.Equal("2", Text("headshotsText"));
		Assert.Equal("$ 41", Text("totalText"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("ACU"));
		// After 2 s the earnings are shown and TotalEarning is still 41, not 72, so the score was
		// added only once.
		Run("wait 2");
		Assert.Equal("$ 31", Text("earnings"));
		Assert.Equal(1, Find("coins").GetComponent<Animation>().plays);
		Assert.Equal(41, PlayerPrefs.GetInt("TotalEarning"));
	}
	[Fact]
	public void J10_AnyOtherGameOverIsAWrongShot()
	{
		Play(1);
		// A GameOver string other than TimesUp, with enemies left, shows wrongShot.
		Run("set GameOver wrong", "wait 0.1");
		Assert.True(Find("wrongShot").activeInHierarchy);
		Assert.False(Find("completed").activeSelf || Find("timesUp").activeSelf);
	}
	[Fact]
	public void J11_ShootAndZoomButtonsDimWhileTouched()
	{
		Play(1);
		foreach (string button in new[] { "shoot", "zoom" })
		{
			// Touch is called directly, so the alpha can be read between the Began frame and the
			// Ended frame.
			Player.Touch(Find(button), TouchPhase.Began);
			Assert.Equal(0.3f, Alpha(button));
			Player.Touch(Find(button), TouchPhase.Ended);
			Assert.Equal(1f, Alpha(button));
		}
		Assert.Equal(2, PlayerPrefs.GetInt("shootnow") + PlayerPrefs.GetInt("zoomnotzoom"));
	}
	[Fact]
	public void J12_PauseFreezesTheTimerUntilResumeAndMenuLeaves()
	{
		Play(1);
		// Resume within the 0.2 s before the freeze.
		Run("tap pausebutton", "tap resume", "wait 0.3");
		Assert.Equal(1f, Time.timeScale);
		Run("tap pausebutton", "wait 0.3");
		Assert.True(Find("pauseDialog").activeSelf && AudioListener.pause);
		// Two pausebutton taps so far, and two plays.
		Assert.Equal(2, Find("pauseDialog").GetComponent<Animation>().plays);
		Assert.Equal(0f, Time.timeScale);
		int time = Game.time;
		Run("wait 3");
		Assert.Equal(time, Game.time);
		Run("tap resume", "wait 2");
		Assert.False(Find("pauseDialog").activeSelf || AudioListener.pause);
		Assert.True(Game.time < time);
		// Menu leaves between 1.1 and 1.3 s after the tap.
		Run("tap pausebutton", "tap menu", "wait 1.1");
		Assert.Equal("Level1", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}
	[Fact]
	public void J13_RestartNextAndMenuButtons()
	{
		Play(1);
		GameObject before = Find("touchrace");
		// Restart reloads between 1.9 and 2.1 s after the tap, and a new host object shows that
		// the reload happened.
		Run("tap pausebutton", "tap restart", "wait 1.9");
		Assert.True(Find("loading").activeSelf);
		Assert.Same(before, Find("touchrace"));
		Run("wait 0.2");
		Assert.NotSame(before, Find("touchrace"));
		// Each EnemyCount 0 followed by a 0.1 s wait brings up the completed panel and its buttons
		// before the next tap.
		Run("set EnemyCount 0", "wait 0.1", "tap restarti");
		Assert.Equal(1, Find("spinner").GetComponent<Animation>().plays);
		Run("wait 2.1", "set EnemyCount 0", "wait 0.1", "tap nexti", "wait 2.1");
		Assert.False(Find("_GameOverUI").activeSelf);
		Run("set EnemyCount 0", "wait 0.1", "tap next", "wait 1.3");
		Assert.Equal("Level Selection", Application.loadedLevelName);
		Play(1);
		Run("set EnemyCount 0", "wait 0.1", "tap zmenu", "wait 1.3");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}
	[Fact]
	public void J14_LaterHidesTheRateDialogAndARaceHintHides()
	{
		Run("load Level1", "tap hint");
		Assert.False(Find("hint").activeSelf);
		Run("set GameOver wrong", "wait 0.1", "tap later");
		Assert.False(Find("rateDialog").activeSelf);
	}
	[Theory]
	[InlineData(1, "TRWCount", 5, 1, 1)]
	[InlineData(2, "TRWCount2", 7, 1, 2)]
	[InlineData(3, "TRWCount3", 11, 2, 3)]
	[InlineData(4, "TRWCount4", 14, 3, 4)]
	[InlineData(5, "TRWCount5", 19, 6, 6)]
	[InlineData(6, "TRWCount5", 19, 1, 1)]
	public void OnlyTheExactWinOnLevels1To5UnlocksAndNeverPast6(int level, string counter, int wins, int unlocked, int unlockedAfter)
	{
		Play(level);
		// Each row sets the level's win counter and UnlockedLevel, then completes the level. On
		// level 6 the counter is not incremented. Level 1 with 5 wins leaves UnlockedLevel at 1,
		// while J9's 4 wins raise it to 2.
		Run("set " + counter + " " + wins, "set UnlockedLevel " + unlocked, "set EnemyCount 0", "wait 0.1");
		Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(level == 6 ? wins : wins + 1, PlayerPrefs.GetInt(counter));
	}
	[Fact]
	public void NextiDoesNothingBeforeLevelCompleted()
	{
		Play(1);
		GameObject before = Find("touchrace");
		// Another script writes GameOver after the completed panel, with its nexti, has shown.
		Run("set EnemyCount 0", "wait 0.1", "set EnemyCount 1", "set GameOver wrong", "tap nexti", "wait 2.1");
		// The GameOver written after completion leaves nexti showing, but tapping it loads
		// nothing.
		Assert.True(Find("nexti").activeInHierarchy);
		Assert.Same(before, Find("touchrace"));
		Assert.False(Find("loading").activeSelf);
	}
}
