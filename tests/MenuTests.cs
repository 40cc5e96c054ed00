/*
 * Drives the menu and a timer scene through the EngineTest helpers. Each test starts a scene,
 * clicks GUITextures by name, steps or runs frames, and checks scene names, PlayerPrefs, tween
 * positions and texts. For the Achivement button it also checks the requests recorded by the
 * Google Play objects. The EngineTest constructor resets the engine before each test.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	[Fact]
	public void FirstLaunchMenuTweensInAndTheBonusBlocksItUntilCollected()
	{
		// At 1920 wide, the Play button's 134 px inset, laid out for 1280, scales to 1920 * 134 /
		// 1280 = 201 px.
		EngineHost.SetScreen(1920, 1080);
		StartMenu(true);

		Assert.Equal(1920 * 134 / 1280f, Find<GUITexture>("Play").pixelInset.width, 3);
		// After StartMenu's four seconds of frames, Play has reached x 0.86.
		Assert.Equal(0.86f, Find<GUITexture>("Play").transform.position.x, 3);
		Assert.Equal(0f, Find<GUITexture>("help").transform.position.y, 3);
		Assert.Equal(0.5f, Find<GUITexture>("whitePanel").color.a, 3);
		Assert.NotNull(GameObject.Find("MenuBgSound(Clone)"));
		// A first launch stores two gold arrows.
		Assert.Equal(2, PlayerPrefs.GetInt("NoOfGoldArrow"));

		// While the bonus popup is up, Play and Escape do nothing: the scene stays MenuPage and no
		// exit page opens.
		Click("Play");
		Key(KeyCode.Escape);
		Assert.Equal("MenuPage", Application.loadedLevelName);
		Assert.Null(GameObject.Find("exitPage"));

		// Collecting closes the popup. After that, Escape opens exitPage and a second Escape
		// closes it again.
		Click("collect");
		Assert.Null(GameObject.Find("todayBonus"));
		Key(KeyCode.Escape);
		Assert.NotNull(GameObject.Find("exitPage"));
		Key(KeyCode.Escape);
		Assert.Null(GameObject.Find("exitPage"));
		Click("Play");
		Assert.Equal("SelectionPage", Application.loadedLevelName);
	}

	[Fact]
	public void MenuButtonsReachTheirPagesAndServices()
	{
		// StartMenu(false) marks the launch as not the first and puts the next bonus an hour away,
		// so no popup is shown.
		StartMenu(false);
		Assert.Null(GameObject.Find("todayBonus"));

		Click("help");
		// Three seconds let the help page slide in to x 0 while Play moves out to 1.5. Closing it
		// reverses both within four seconds.
		EngineHost.Run(3);
		Assert.Equal(0f, GameObject.Find("helpObj").transform.position.x, 3);
		Assert.Equal(1.5f, Find<GUITexture>("Play").transform.position.x, 3);
		Click("closebtnHelp");
		EngineHost.Run(4);
		Assert.Equal(3f, GameObject.Find("helpObj").transform.position.x, 3);
		Assert.Equal(0.86f, Find<GUITexture>("Play").transform.position.x, 3);

		Click("Achivement");
		Assert.Equal(GPConnectionState.STATE_CONNECTING, GooglePlayConnection.state);
		// Once the connection result arrives, the home and Achivement clicks record exactly one
		// leaderboard request and then one achievements request, and the sign-in button is gone.
		GooglePlayConnection.instance.OnConnectionResult(0, null);
		Click("home");
		Click("Achivement");
		Assert.Equal(new[] { "ShowLeaderBoardById CgkIuvbdgosBEAIQBw", "ShowAchievementsUI" }, GooglePlayManager.instance.asked);
		Assert.Null(GameObject.Find("signIn"));

		Click("storeBtn");
		Assert.Equal("StorePage", Application.loadedLevelName);
	}

	[Fact]
	public void AboutAndSignInButtons()
	{
		StartMenu(false);
		Click("signIn");
		Assert.Equal(GPConnectionState.STATE_CONNECTING, GooglePlayConnection.state);
		Click("about");
		Assert.Equal("AboutPage", Application.loadedLevelName);
	}

	[Fact]
	public void FirstLaunchPrefsAndTheDailyBonusCountdown()
	{
		StartMenu(true);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
		// The second bonus is due about 24 hours ahead. The 23.9 lower bound allows for the time
		// spent running the menu.
		TimeSpan toBonus2 = Convert.ToDateTime(PlayerPrefs.GetString("Bonus2NextTime")) - DateTime.Now;
		Assert.InRange(toBonus2.TotalHours, 23.9, 24);
		Assert.Equal("Next bonus ready", Find<GUIText>("BonusTimer").text);

		Click("collect");
		EngineHost.Run(1.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("TodayBonusisThere"));
		// Collecting brings each of the three arrow counts to 3 and clears the TodayBonusisThere
		// flag.
		Assert.Equal(new[] { 3, 3, 3 }, new[] { PlayerPrefs.GetInt("NoOfGoldArrow"), PlayerPrefs.GetInt("NoOfSilverArrow"), PlayerPrefs.GetInt("NoOfFireArrow") });
		// The next bonus is thirty minutes off; the pattern allows up to ten seconds of elapsed
		// running time.
		Assert.Matches("Next bonus (29:5[0-9]|30:00)", Find<GUIText>("BonusTimer").text);

		// The countdown running out brings the popup back.
		PlayerPrefs.SetString("Bonus1NextTime", DateTime.Now.AddSeconds(-1).ToString());
		EngineHost.Run(1.1f);
		Assert.NotNull(GameObject.Find("todayBonus"));
		Assert.Equal(1, PlayerPrefs.GetInt("TodayBonusisThere"));
	}

	[Fact]
	public void TimerTextDropsHoursAndCountsDays()
	{
		// 65 min 2 s ahead, less the 0.6 s run, leaves 1:05:01, which is shown as 05:01 with the
		// hour dropped.
		PlayerPrefs.SetString("T", DateTime.Now.AddMinutes(65).AddSeconds(2).ToString());
		EngineHost.AddScene("Timer", () =>
		{
			SubTimer timer = new GameObject("timer").AddComponent<SubTimer>();
			timer.timeTextGui = timer.gameObject.AddComponent<GUIText>();
			timer.prefString = "T";
			timer.dicKeyType = "t";
			timer.keys = new[] { "t" };
			timer.text = "{0}";
			// With updates every 0.5 s, each 0.6 s run takes in one update.
			timer.updateDelay = 0.5f;
		});
		EngineHost.LoadScene("Timer");
		EngineHost.Run(0.6f);
		Assert.Equal("05:01", Find<GUIText>("timer").text);

		// A target two days and one minute ahead shows only the day count.
		PlayerPrefs.SetString("T", DateTime.Now.AddDays(2).AddMinutes(1).ToString());
		EngineHost.Run(0.6f);
		Assert.Equal("2 Days", Find<GUIText>("timer").text);
	}
}
