/*
 * Tests the menu and game levels by driving a simulated player through clicks, keys, notifications
 * and frame steps, then checking found UI objects, captured console output and what LocalDB reads
 * back from disk. The constructor registers the two level builders, points persistence at a fresh
 * temp directory, captures Console output and loads the menu. Every helper advances frames at 60
 * per second after acting, so effects settle before the asserts run. Tests share static state in
 * Player, LocalDB, IvyConf and Global, which is why parallel runs are disabled and some tests
 * reset the flags they set.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using IceEngine.Patterns;
using IceEngine.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, through the levels that the start builds, driven as the player drives them.
/// </summary>
public class GameTests {
	/// <summary>
	/// Collects everything written to Console, so tests can check ad, sound and url messages
	/// through Printed.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with an empty save directory
	/// and the menu already loaded.
	/// </summary>
	public GameTests() {
		Player.levels["Menu"] = Levels.Menu;
		Player.levels["Game"] = Levels.Game;
		// A new empty directory per test keeps one test's LocalDB saves from leaking into the
		// next.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// Output must be redirected before Load so that messages printed while the menu loads are
		// captured too.
		Console.SetOut(output);
		Load("Menu");
	}

	static void Load(string level) {
		AsyncUtil.AsyncLoadLevel(level);
		Wait(3);
	}

	/// <summary>
	/// The frame count truncates seconds times 60: Wait(1.5f) runs 90 frames and Wait(2.1f) runs
	/// 126.
	/// </summary>
	static void Wait(float seconds = 1) { Player.Frames((int)(seconds * 60)); }
	static void Click(string path) { Player.Click(path); Wait(); }
	static void Key(KeyCode key) { Player.keys.Add(key); Wait(); }
	static void Send(int name) { Facade.Instance.SendNotification(name); Wait(); }
	static bool Shown(string path) { return Player.Find(path) != null; }
	static T Get<T>(string path) where T : Component { return Player.Find(path).GetComponent<T>(); }
	static string Text(string path) { return Get<UILabel>(path).text; }
	/// <summary>
	/// Distinct collapses the enabled flags of every collider under the path: {false} means all are
	/// disabled, {true} means all are enabled, and a mixed set gives two entries.
	/// </summary>
	static bool[] Enabled(string path) { return Player.Find(path).GetComponentsInChildren<BoxCollider>().Select(c => c.enabled).Distinct().ToArray(); }

	/// <summary>
	/// Play opens car selection, car1 starts the loading screen, and the extra two seconds let the
	/// game level finish loading.
	/// </summary>
	static void ToGame() {
		Click("play");
		Click("car1");
		Wait(2);
	}

	/// <summary>
	/// Returns the captured text and clears it, so later asserts see only output written after this
	/// call.
	/// </summary>
	string Printed() {
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	[Fact]
	public void MenuButtonsArriveAtZeroAndTheBannerComesBack() {
		// Reloads without Wait so the buttons can be checked in the middle of their slide-in, 122
		// frames after the load.
		AsyncUtil.AsyncLoadLevel("Menu");
		Player.Frames(122);
		Printed();
		Assert.True(Player.Find("play").transform.position.x > 1000);
		Assert.True(Player.Find("help").transform.position.x < -1000);
		// Sixty frames later every button has reached x = 0, but the main banner is not shown yet.
		Wait();
		Assert.All(new string[] { "play", "help", "more", "rank" }, b => Assert.Equal(0, Player.Find(b).transform.position.x));
		Assert.DoesNotContain("ShowAd BANNER MAIN", Printed());
		Wait(2);
		Assert.Contains("ShowAd BANNER MAIN", Printed());
	}

	[Fact]
	public void HelpAndBackByButtonAndEscape() {
		Click("help");
		Assert.True(Shown("HelpDlg") && !Shown("MainMenu"));
		// Opening help hides the banner.
		Assert.Contains("HideAd BANNER", Printed());
		Click("backBtn");
		Assert.True(Shown("MainMenu") && !Shown("HelpDlg"));
		Click("help");
		Key(KeyCode.Escape);
		Assert.True(Shown("MainMenu") && !Shown("HelpDlg"));
	}

	[Fact]
	public void RankListsTheScoresHighestFirst() {
		LocalDB.addScore("Ann", 120);
		LocalDB.addScore("Bob", 300);
		LocalDB.addScore("Cid", 200);
		Click("rank");
		// Scores are listed as "name score" lines, highest first, whatever order they were added
		// in.
		Assert.Equal("Bob 300\nCid 200\nAnn 120", Text("RankDlg/Rank"));
		Click("backBtn");
		Assert.True(Shown("MainMenu") && !Shown("RankDlg"));
	}

	[Fact]
	public void ExitDialogBlocksTheMenuVotesOnlyWhenOnAndQuits() {
		Key(KeyCode.Escape);
		Assert.True(Shown("QuitDlg"));
		// While the quit dialog is open, every collider under MainMenu is disabled.
		Assert.Equal(new bool[] { false }, Enabled("MainMenu"));
		Click("cancelBtn");
		Assert.False(Shown("QuitDlg"));
		Assert.Equal(new bool[] { true }, Enabled("MainMenu"));
		Key(KeyCode.Escape);
		// A second Escape closes the quit dialog that the first one opened.
		Key(KeyCode.Escape);
		Assert.True(Shown("MainMenu") && !Shown("QuitDlg"));
		Key(KeyCode.Escape);
		Click("confirmBtn");
		Assert.DoesNotContain("[url]", Printed());
		IvyConf.voteOn = true;
		Key(KeyCode.Escape);
		Click("confirmBtn");
		// The static flag is reset before the assert, so a failing assert cannot leave voting on
		// for later tests.
		IvyConf.voteOn = false;
		Assert.Contains("[url] " + IvyConf.voteUrl, Printed());
		Assert.False(Shown("QuitDlg"));
		Key(KeyCode.Escape);
		Click("exitBtn");
		Assert.True(Player.quit);
		// Player.quit is static and is reset here for the tests that follow.
		Player.quit = false;
		Assert.Contains("HideAd INTER", Printed());
	}

	[Fact]
	public void RateShowsTheExitDialogOnTheMenuAndMoreShowsMoreGames() {
		Click("more");
		Assert.Contains("ShowMoreGame", Printed());
		Click("rate");
		Assert.True(Shown("QuitDlg") && Shown("MainMenu"));
		Assert.Equal(new bool[] { false }, Enabled("MainMenu"));
	}

	[Fact]
	public void PlayPicksACarAndLoadsTheGame() {
		LocalDB.gold = 70;
		Click("play");
		Assert.Equal("70", Text("SelectCarDlg/gold"));
		Click("car1");
		// The percentage is strictly between 1 and 99, which shows the loading screen is still in
		// progress before the wait.
		Assert.InRange(int.Parse(Text("Loading/Num").TrimEnd('%')), 1, 99);
		Wait(1.5f);
		Assert.True(Shown("GameUI") && !Shown("MainMenu"));
		// Init reloads from disk, which proves the chosen car was saved and not only held in
		// memory.
		LocalDB.Init();
		Assert.Equal(1, LocalDB.selectCar);
	}

	[Fact]
	public void NotEnoughGoldGivesTheRewardOnceAndCancelCloses() {
		Load("Menu");
		Click("play");
		Send(Notifications.SHOW_NOT_ENOUGH_GOLD);
		Assert.True(Shown("NotEnoughGoldDlg"));
		Assert.Equal(new bool[] { false }, Enabled("SelectCarDlg"));
		Click("confirmBtn");
		Assert.False(Shown("NotEnoughGoldDlg"));
		// The save directory starts empty, so gold starts at zero and after confirming equals
		// exactly the reward.
		Assert.Equal(IvyConf.freeCoinReward.ToString(), Text("SelectCarDlg/gold"));
		LocalDB.Init();
		Assert.Equal(IvyConf.freeCoinReward, LocalDB.gold);
		Send(Notifications.SHOW_NOT_ENOUGH_GOLD);
		Click("cancelBtn");
		Assert.False(Shown("NotEnoughGoldDlg"));
		// Cancel grants nothing, so gold still equals one reward.
		Assert.Equal(IvyConf.freeCoinReward, LocalDB.gold);
	}

	[Fact]
	public void CountdownShowsThreeNumbersThenStartsTheGame() {
		ToGame();
		Assert.True(Shown("CountDownShow/Hint"));
		Player.touch = true;
		List<string> seen = new List<string>();
		// Checks each of 240 frames, or four seconds: at most one digit may be visible at a time,
		// and seen keeps the order in which digits first appear.
		for (int i = 0; i < 240; i++) {
			Player.Frames(1);
			string[] shown = new string[] { "3", "2", "1" }.Where(n => Shown("CountDownShow/" + n)).ToArray();
			Assert.True(shown.Length <= 1);
			// Except drops digits already seen, so a digit that stays on screen for many frames is
			// recorded once.
			seen.AddRange(shown.Except(seen));
		}
		Assert.Equal(new string[] { "3", "2", "1" }, seen);
		Assert.Contains("[sound] Sounds/start", Printed());
		Assert.False(Shown("CountDownShow"));
		Wait(2);
		float speed = Global.START_CAR_SPEED.z;
		Assert.Equal(speed.ToString(), Text("SpeedTxt"));
		// Car index 1 matches the car1 pick: the slider shows speed as a fraction of that car's
		// maximum, and the pointer angle is 90 minus speed times the car's rate.
		Assert.Equal(speed / Global.MAX_CAR_SPEED[1], Get<UISlider>("RightAcc").sliderValue, 3);
		Assert.Equal(90 - speed * Global.SPEED_RATE[1], Player.Find("Pointer").transform.eulerAngles.z, 3);
	}

	[Fact]
	public void HudShowsWhatTheGameLogicSets() {
		ToGame();
		GameUI ui = GameUI.instance;
		ui.StartGame();
		Wait(2.1f);
		ui.score = 120;
		ui.scoreTimes = 3;
		ui.distance = 4500;
		// Time is in milliseconds: 83500 ms is 83 s, shown as 01:23 with the fraction dropped.
		ui.time = 83500;
		Assert.Equal(new string[] { "120", "3", "4500", "01:23" }, new string[] { "ScoreTxt", "ScoreTimes", "DistanceTxt", "TimeTxt" }.Select(Text));
		UISprite life = Get<UISprite>("Life");
		// Each life point adds 50 px of width: 3 gives 150, while 9 is capped at 200 and -2 gives
		// 0.
		ui.life = 3;
		Assert.Equal(150, life.width);
		ui.life = 9;
		Assert.Equal(200, life.width);
		ui.life = -2;
		Assert.Equal(0, life.width);
		// Speed is clamped to the car's maximum, which fills the slider to 1 and turns the pointer
		// to -90 degrees.
		ui.speed = 500;
		Assert.Equal(Global.MAX_CAR_SPEED[1], ui.speed);
		Assert.Equal(1, Get<UISlider>("LeftAcc").sliderValue);
		Assert.Equal(-90, Player.Find("Pointer").transform.eulerAngles.z, 3);

		ui.ShowManget();
		Assert.True(Shown("IconMagnet") && Global.isShowMagnet);
		// The hide runs after a 0.5 s delay, so after one second both the icon and the global flag
		// are cleared.
		ui.HideMagnet(0.5f);
		Wait();
		Assert.False(Shown("IconMagnet") || Global.isShowMagnet);
		bool called = false;
		ui.ShowGod();
		Assert.True(Shown("IconSuper") && Global.isShowGod);
		ui.HideGod(0.5f, () => called = true);
		Wait();
		Assert.False(Shown("IconSuper") || Global.isShowGod);
		Assert.True(called);

		ui.ShowBlood(0.5f);
		Assert.Equal(0.5f, Get<UISprite>("BloodEffect/Blood").alpha);
		// A strength of zero hides the whole blood effect instead of showing it at zero alpha.
		ui.ShowBlood(0);
		Assert.False(Shown("BloodEffect"));

		// Reset(false) keeps the score but sets the multiplier back to 1 and the speed to 0; the
		// full Reset also clears score, distance and time.
		ui.Reset(false);
		Assert.Equal(new string[] { "120", "1", "0" }, new string[] { "ScoreTxt", "ScoreTimes", "SpeedTxt" }.Select(Text));
		ui.Reset();
		Assert.Equal(new string[] { "0", "0", "00:00" }, new string[] { "ScoreTxt", "DistanceTxt", "TimeTxt" }.Select(Text));
	}

	[Fact]
	public void PauseResumesRestartsAndGoesToTheMenu() {
		ToGame();
		Key(KeyCode.Escape);
		Assert.True(Shown("PauseDlg/Continue") && Shown("PauseDlg/Menu") && Shown("PauseDlg/Restart") && Global.m_gamePause);
		Assert.Contains("ShowAd INTER PAUSE", Printed());
		Click("Continue");
		Assert.False(Shown("PauseDlg") || Global.m_gamePause);
		// Home pauses just as Escape does, and a later Escape resumes the game.
		Key(KeyCode.Home);
		Assert.True(Shown("PauseDlg") && Global.m_gamePause);
		Key(KeyCode.Escape);
		Assert.False(Shown("PauseDlg") || Global.m_gamePause);

		// A non-zero score makes it visible that Restart resets the HUD.
		GameUI.instance.score = 50;
		Key(KeyCode.Escape);
		Click("Restart");
		Assert.False(Shown("PauseDlg") || Global.m_gamePause);
		Assert.Equal("0", Text("ScoreTxt"));
		Assert.True(Shown("CountDownShow/Hint"));
		Key(KeyCode.Escape);
		Click("Menu");
		Wait(2);
		Assert.True(Shown("MainMenu"));
	}

	[Fact]
	public void SoundSwitchIsSavedAndSilencesTheClicks() {
		ToGame();
		Key(KeyCode.Escape);
		Click("SoundBtn");
		Assert.Equal("soundOff", Get<UISprite>("SoundBtn").spriteName);
		LocalDB.Init();
		Assert.True(LocalDB.soundOff);
		// Output is drained first, so the check below covers only clicks made after the sound was
		// switched off.
		Printed();
		Click("Restart");
		Key(KeyCode.Escape);
		Assert.Equal("soundOff", Get<UISprite>("SoundBtn").spriteName);
		Assert.DoesNotContain("[sound]", Printed());
	}

	[Fact]
	public void GameOverShowsTheRunStoresScoresAndRestarts() {
		ToGame();
		Player.touch = true;
		// The touch starts the countdown, and four seconds carry the game past it.
		Wait(4);
		GameUI ui = GameUI.instance;
		ui.distance = 1234;
		ui.score = 300;
		// 65000 ms is displayed as 01:05.
		ui.time = 65000;
		LocalDB.gold = 40;
		Send(Notifications.GAME_OVER);
		Assert.Equal(new string[] { "1234", "300", "01:05", "40" }, new string[] { "Distance", "Score", "Time", "Gold" }.Select(n => Text("HighScore/" + n)));
		Assert.False(Shown("SubmitScore"));

		Click("Submit");
		Assert.Equal("ENTER NAME", Get<UIInput>("EnterName").text);
		Click("EnterName");
		Get<UIInput>("EnterName").text = "Bob";
		Click("Yes");
		Assert.False(Shown("SubmitScore"));
		Click("Submit");
		// Confirming with the placeholder, either untouched or only focused, saves the name
		// "Player1".
		Click("Yes");
		Click("Submit");
		Click("EnterName");
		Click("Yes");
		LocalDB.Init();
		// All three scores are 300, so the list keeps the order in which they were submitted.
		Assert.Equal(new string[] { "Bob", "Player1", "Player1" }, LocalDB.scores.Select(s => s.Key));
		Click("Submit");
		Click("No");
		Assert.False(Shown("SubmitScore"));
		Click("Submit");
		// Escape closes the submit panel without opening the pause dialog, while the game stays
		// paused.
		Key(KeyCode.Escape);
		Assert.False(Shown("SubmitScore") || Shown("PauseDlg"));
		Assert.True(Global.m_gamePause);

		Click("Restart");
		Assert.False(Shown("OverDlg"));
		Key(KeyCode.Escape);
		Assert.True(Shown("PauseDlg/Continue") && Shown("PauseDlg/Restart"));
		Click("Continue");
		Send(Notifications.GAME_OVER);
		Assert.All(new string[] { "Panel/Menu", "Panel/Restart", "Panel/Submit", "OverDlg/SoundBtn" }, p => Assert.True(Shown(p)));
		// Escape on the game-over dialog returns to the main menu.
		Key(KeyCode.Escape);
		Wait(2);
		Assert.True(Shown("MainMenu"));
	}

	[Fact]
	public void LocalDBDefaultsWithoutAFileAndReadsBackItsSave() {
		// The new directory has no save file, so Init replaces the in-memory gold of 9 with the
		// defaults.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		LocalDB.gold = 9;
		LocalDB.Init();
		Assert.Equal((0, 0, false, 0), (LocalDB.gold, LocalDB.selectCar, LocalDB.soundOff, LocalDB.scores.Count));
		LocalDB.gold = 250;
		LocalDB.selectCar = 2;
		LocalDB.soundOff = true;
		LocalDB.addScore("Ann Lee", 10);
		LocalDB.addScore("Bo", 30);
		// Init reads back every value set above, including a name with a space, so each of them
		// was written to disk.
		LocalDB.Init();
		Assert.Equal((250, 2, true), (LocalDB.gold, LocalDB.selectCar, LocalDB.soundOff));
		Assert.Equal(new string[] { "Bo", "Ann Lee" }, LocalDB.scores.Select(s => s.Key));
	}
}
