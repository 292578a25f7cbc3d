/*
 * Plays the game through Program.Run as a user would, with send, swipe, key and wait commands,
 * then checks printed lines, active windows, PlayerPrefs and static counters. Game and engine keep
 * their state in statics, so the constructor writes back the recorded static values, points
 * Console output at this test's StringWriter and starts the program anew. The assembly attribute
 * runs the tests one at a time, since they all share those statics and the Console. Most scenarios
 * begin with Play, which reaches the mode window before sending a mode button.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	readonly StringWriter output = new StringWriter();

	// The statics' first values, read before any game code runs; a reference is replaced by a new
	// empty one of its type.
	static readonly (FieldInfo field, object value)[] first = new[] { typeof(BallScript), typeof(GameObject) }
		.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	// Each test starts as a new run of the program would.
	public GameTests() {
		foreach (var (field, value) in first)
			field.SetValue(null, value == null || value is string || value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType(), true));
		Console.SetOut(output);
		// Start registers the scenes and runs the first frame, so each test begins with the menu
		// built.
		Program.Start();
	}

	void Run(params string[] commands) {
		foreach (var command in commands)
			Program.Run(command);
	}

	/// <summary>
	/// Menu play, a second for the game scene to load and show the mode window, then the mode
	/// button sent to the UI object.
	/// </summary>
	void Play(string mode) => Run("send MainMenu OnPlay", "wait 1", "send UI " + mode);

	/// <summary>
	/// Counts the literal text in everything printed since the constructor; Regex.Escape keeps
	/// brackets and dots literal.
	/// </summary>
	int Count(string line) => Regex.Matches(output.ToString(), Regex.Escape(line)).Count;

	static bool Shown(string name) => GameObject.Find(name);

	static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

	[Fact]
	public void MenuPlayLoadsTheGameAndRateOpensTheStore() {
		Run("send MainMenu OnRate", "send MainMenu OnPlay", "wait 0.1");
		Assert.Equal(1, Count("[url] https://itunes.apple.com/"));
		Assert.Equal(new[] { "BasketBallNew" }, PlayerLoop.loaded);
		Assert.True(Shown("UI_Mode"));
		Assert.False(Shown("MainMenu"));
	}

	[Fact]
	public void LoaderLoadsTheGameBesideTheMenuAndLoadShowsTheSparkles() {
		Run("wait 0.1");
		Assert.Equal(new[] { "Menu", "BasketBallNew" }, PlayerLoop.loaded);
		Assert.False(Shown("Sparkles"));
		Run("send Loader Load", "wait 0.1");
		Assert.False(Shown("Loader"));
		Assert.True(Shown("Sparkles"));
		Assert.True(Shown("Spark(Clone)"));
	}

	[Theory]
	[InlineData("OnTutorial", "Tutorial")]
	[InlineData("OnUmissUloose", "UmissUloose")]
	[InlineData("OnUnderMin", "UnderMin")]
	[InlineData("OnLivesRemain", "LivesRemain")]
	public void EachModeSetsItsFlagAndStartsPlay(string mode, string flag) {
		Play(mode);
		Run("wait 0.1");
		foreach (var key in new[] { "Tutorial", "UmissUloose", "UnderMin", "LivesRemain" })
			Assert.Equal(key == flag ? "Selected" : "NotSelected", PlayerPrefs.GetString(key));
		Assert.True(Shown("UI_Play"));
		Assert.False(Shown("UI_Mode"));
		Assert.True(Global.CAN_SWIPE);
		Assert.Equal(flag == "UnderMin", Shown("TimeBar"));
		Assert.Equal(2, Count("[audio] tk2dCamera0 play Music"));
	}

	[Fact]
	public void StraightSwipeScoresAndMovesTheShooter() {
		Play("OnLivesRemain");
		Run("swipe 0 384", "wait 3");
		Assert.Equal(1, BallScript.scoreCount);
		Assert.Equal(5, BallScript.BallLeft);
		Assert.Equal("5", Text("BallLeftText"));
		var position = GameObject.Find("Player").transform.position;
		Assert.Equal((4f, -8f), (position.x, position.z));
		Assert.Equal(1, Count("[audio] tk2dCamera0 oneshot Basket"));
		Assert.Equal(0, Count("Miss"));
	}

	[Theory]
	[InlineData("OnLivesRemain", 5)]
	[InlineData("OnUmissUloose", 1)]
	public void MissesEndTheGame(string mode, int misses) {
		Play(mode);
		for (var i = 1; i <= misses; i++) {
			Assert.True(Shown("UI_Play"));
			// Odd turns swipe 0 460 and even ones 200 384; both miss, so lives mode loses one ball
			// a turn while one-miss mode keeps all five and ends on its first miss.
			Run(i % 2 == 0 ? "swipe 200 384" : "swipe 0 460", "wait 3");
			Assert.Equal(mode == "OnLivesRemain" ? 5 - i : 5, BallScript.BallLeft);
		}
		Assert.Equal(0, BallScript.scoreCount);
		Assert.True(Shown("UI_GameComplete"));
		Assert.False(Shown("UI_Play"));
		Assert.False(Global.CAN_SWIPE);
		Assert.Equal(1, Count("[ads] interstitial"));
		Assert.Equal(1, Count("[audio] tk2dCamera0 stop Music"));
	}

	[Fact]
	public void SwipesThatFireNothing() {
		Play("OnLivesRemain");
		Run("swipe 0 50", "wait 1");
		Assert.Equal(0, Count("takeAim True"));
		// Only the first of two straight swipes 1.1 s apart fires a shot.
		Run("swipe 0 384", "wait 1.1", "swipe 0 384", "wait 3");
		Assert.Equal(1, Count("takeAim True"));
		Assert.Equal(1, BallScript.scoreCount);
	}

	[Fact]
	public void TimedModeCountsDownAndEndsAtSixtySeconds() {
		Play("OnUnderMin");
		// Wait counts from the mode button: still in play at 59 s, complete by 60.1 s.
		Run("wait 10");
		Assert.Equal("49", Text("TimeValue"));
		Run("wait 49");
		Assert.True(Shown("UI_Play"));
		Run("wait 1.1");
		Assert.True(Shown("UI_GameComplete"));
	}

	[Fact]
	public void TwentiethBasketCompletesTheTutorial() {
		Play("OnTutorial");
		// Starting the count at 18 makes the second basket here the twentieth.
		BallScript.scoreCount = 18;
		Run("swipe 0 384", "wait 3");
		Assert.False(Shown("Tute_Window"));
		Run("swipe 0 384", "wait 3");
		Assert.True(Shown("Tute_Window"));
		Assert.False(Shown("UI_Play"));
		Assert.False(Global.CAN_SWIPE);
		Assert.Equal(1, Count("[audio] tk2dCamera0 stop Music"));
	}

	[Fact]
	public void EscapePausesOnlyInPlayAndContinueResumes() {
		Run("send MainMenu OnPlay", "wait 1", "key Escape");
		Assert.False(Shown("UI_Pause"));
		Run("send UI OnLivesRemain", "key Escape");
		Assert.True(Shown("UI_Pause"));
		Assert.False(Shown("UI_Play"));
		// Pause slows time instead of stopping it, so each frame still adds 0.00002 s.
		Assert.Equal(0.001f, Time.timeScale);
		Run("send UI OnContinue");
		Assert.True(Shown("UI_Play"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Global.CAN_SWIPE);
	}

	[Fact]
	public void RestartPlaysTheSameModeAgain() {
		Play("OnLivesRemain");
		Run("swipe 0 460", "wait 3", "send UI OnRestart", "wait 0.1");
		Assert.Equal(new[] { "BasketBallNew" }, PlayerLoop.loaded);
		Assert.Equal(5, BallScript.BallLeft);
		Assert.True(Shown("UI_Play"));
		Assert.False(Shown("UI_Mode"));
		Assert.Equal("Selected", PlayerPrefs.GetString("LivesRemain"));
		Run("swipe 0 460", "wait 3");
		Assert.Equal(4, BallScript.BallLeft);
	}

	[Fact]
	public void MenuClearsTheModesAndBackKeepsThemUntilTheNextMode() {
		Play("OnLivesRemain");
		Run("send UI OnMenu", "wait 0.1");
		Assert.Equal("NotSelected", PlayerPrefs.GetString("LivesRemain"));
		Play("OnTutorial");
		Run("send UI OnBack", "wait 0.1");
		Assert.Equal("Selected", PlayerPrefs.GetString("Tutorial"));
		Play("OnUmissUloose");
		Assert.Equal("NotSelected", PlayerPrefs.GetString("Tutorial"));
	}

	[Fact]
	public void ShakeVibratesOnlyWhileVibrationIsOn() {
		Play("OnLivesRemain");
		Run("send Main Camera Shake");
		Assert.Equal(1, Count("[vibrate]"));
		// Vibration 1 in PlayerPrefs turns shaking's vibration off; the default 0 leaves it on.
		PlayerPrefs.SetInt("Vibration", 1);
		Run("send Main Camera Shake");
		Assert.Equal(1, Count("[vibrate]"));
	}

	[Fact]
	public void OnShootSetsTheShootTrigger() {
		Play("OnLivesRemain");
		Run("send Player OnShoot");
		Assert.Equal(1, Count("[anim] Player trigger Shoot"));
	}
}
