/*
 * Tests the sound switch, level selection, loading screen, result pages, about page and store.
 * Pages are built with EngineTest.Page, which turns their GUITexture fields into clickable
 * children named after those fields. The result pages come from the resources that
 * LevelTest.RegisterLevel registers; Open instantiates one, runs five seconds and returns an
 * object of the asked type. Each test clicks through a page and checks the loaded scene name,
 * PlayerPrefs, and the counts and requests recorded by the ad, sharing and billing services.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PageTests : LevelTest
{
	[Fact]
	public void SoundButtonFlipsSoundVolumeAndIcon()
	{
		StartMenu(false);
		// Each click flips the Sound pref, the listener volume and the button's texture together.
		Click("sound");
		Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("soundOff", Find<GUITexture>("sound").texture.name);
		Click("sound");
		Assert.Equal("On", PlayerPrefs.GetString("Sound"));
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("soundOn", Find<GUITexture>("sound").texture.name);

		// On the pause page the icon changes and the volume waits for the game to resume.
		EngineHost.Reset();
		StartLevel();
		Click("pause");
		// On the pause page, one click shows soundOff at once, but the volume is only checked
		// after playGui resumes the game.
		Click("soundBtn");
		Assert.Equal("soundOff", Find<GUITexture>("soundBtn").texture.name);
		Click("playGui");
		Assert.Equal(0, AudioListener.volume);
	}

	/// <summary>
	/// Index 0 of both groups and levels stays empty. Group g holds levels 2g - 1 and 2g, with odd
	/// levels at x 0.3 and even levels at 0.5, and only group 1 starts active.
	/// </summary>
	static void SelectionScene()
	{
		MainCamera();
		SelectionPage page = Page<SelectionPage>("SelectionPage");
		page.lockTexture = new Texture2D { name = "lock" };
		page.groups = new GameObject[5];
		page.levels = new GUITexture[9];
		for (int g = 1; g <= 4; g++)
		{
			page.groups[g] = Child("group" + g, page.transform);
			page.groups[g].SetActive(g == 1);
			for (int i = 2 * g - 1; i <= 2 * g; i++)
				page.levels[i] = Gui("level" + i, 0.3f + 0.2f * (1 - i % 2), 0.5f, 100, 100, page.groups[g].transform);
		}
	}

	[Fact]
	public void SelectionShowsLocksOpensLevelsAndPages()
	{
		PlayerPrefs.SetString("isLevelLock2", "false");
		PlayerPrefs.SetString("isLevelLock4", "true");
		MenuScene.Register();
		EngineHost.AddScene("SelectionPage", SelectionScene);
		EngineHost.LoadScene("SelectionPage");
		EngineHost.Step();
		// Level 1 shows its own texture with no pref and level 2 opens as unlocked. Both the
		// locked level 4 and the unset level 3 show the lock.
		Assert.Equal(new[] { "level1", "level2", "lock", "lock" }, new[] { 1, 2, 3, 4 }.Select(i => GameObject.Find("SelectionPage").GetComponent<SelectionPage>().levels[i].texture.name));

		// Five clicks from group 1 stop at group 4, the last group, and five Back clicks stop at
		// group 1.
		for (int i = 0; i < 5; i++)
			Click("nextbtn");
		Assert.NotNull(GameObject.Find("group4"));
		Click("Backbtn");
		Assert.Null(GameObject.Find("group4"));
		Assert.NotNull(GameObject.Find("group3"));
		for (int i = 0; i < 5; i++)
			Click("Backbtn");
		Assert.NotNull(GameObject.Find("group1"));
		Click("nextbtn");
		// Level 3 is locked, so clicking it leaves the scene unchanged. Level 2 stores Level 2 and
		// goes through Loading.
		Click("level3");
		Assert.Equal("SelectionPage", Application.loadedLevelName);
		Click("Backbtn");
		Click("level2");
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Loading", Application.loadedLevelName);

		EngineHost.LoadScene("SelectionPage");
		Key(KeyCode.Escape);
		Assert.Equal("MenuPage", Application.loadedLevelName);
		EngineHost.LoadScene("SelectionPage");
		Click("Home");
		Assert.Equal("MenuPage", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingAnimatesKeepsOneMusicAndLoadsTheLevel()
	{
		RegisterLevel(1);
		PlayerPrefs.SetInt("Level", 1);
		MenuScene.Register();
		EngineHost.AddScene("Loading", () =>
		{
			MainCamera();
			Page<LoadingLevel>("Loading");
		});
		StartMenu(false);
		Application.LoadLevel("Loading");
		// Over 40 frames, the dot text takes every length from no dots to three, and only one
		// MenuBgHandler exists.
		var dots = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 40; i++)
		{
			EngineHost.Step();
			dots.Add(Find<GUIText>("dotText").text);
		}
		Assert.Equal(new[] { "", ".", "..", "..." }, dots.OrderBy(d => d.Length));
		Assert.Single(Object.FindObjectsOfType<MenuBgHandler>());

		Find<LoadingLevel>("Loading").shouldLoad = true;
		// While shouldLoad is true, the scene stays Loading for four seconds. Once it is cleared,
		// Level1 loads within 3.5 seconds, and one frame later the menu music object is gone.
		EngineHost.Run(4);
		Assert.Equal("Loading", Application.loadedLevelName);
		Find<LoadingLevel>("Loading").shouldLoad = false;
		EngineHost.Run(3.5f);
		Assert.Equal("Level1", Application.loadedLevelName);
		EngineHost.Step();
		Assert.Empty(Object.FindObjectsOfType<MenuBgHandler>());
	}

	/// <summary>
	/// Instantiates the named resource page, runs five seconds of frames and returns an object of
	/// type T.
	/// </summary>
	static T Open<T>(string page) where T : Object
	{
		Object.Instantiate(Resources.Load(page));
		EngineHost.Run(5);
		return Object.FindObjectOfType<T>();
	}

	[Fact]
	public void LevelCompleteAddsTheScoreUnlocksTheNextLevelAndReachesItsTargets()
	{
		PlayerPrefs.SetInt("TotalScore", 500);
		StartLevel(4);
		PlayerPrefs.SetInt("Score", 200);
		Open<LevelComplete>("LevelComplete");
		// The stored 500 plus the level's 200 gives 700, which is shown and submitted to the
		// leaderboard. The next level, 5, is stored and unlocked.
		Assert.Equal(700, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
		Assert.Equal("false", PlayerPrefs.GetString("isLevelLock5"));
		Assert.Equal("TOTAL SCORE: 700", Find<GUIText>("resultText").text);
		Assert.Contains("SubmitScore leaderboard_best_player 700", GooglePlayManager.instance.asked);
		Assert.Contains("UnlockAchievementById CgkIuvbdgosBEAIQAg", GooglePlayManager.instance.asked);

		Click("moreGameGui");
		Click("shareGui");
		Assert.Equal(1, Object.FindObjectOfType<JAdController>().moreGamesShown);
		Assert.Equal(1, Object.FindObjectOfType<JFacebook>().posts);
		// Retry puts Level back to 4, reloads Level4 and removes the page.
		Click("retryGui");
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Level4", Application.loadedLevelName);
		Assert.Null(GameObject.Find("LevelComplete(Clone)"));

		Open<LevelComplete>("LevelComplete");
		Click("playGui");
		// playGui loads the stored next level directly, while Escape from the page goes to
		// SelectionPage.
		Assert.Equal("Level5", Application.loadedLevelName);
		EngineHost.LoadScene("Level4");
		Open<LevelComplete>("LevelComplete");
		Key(KeyCode.Escape);
		Assert.Equal("SelectionPage", Application.loadedLevelName);
	}

	[Fact]
	public void GameWinAdvancesAndReachesItsTargets()
	{
		StartLevel(80);
		Open<GameWin>("GameWin");
		// From level 80, GameWin stores and unlocks 81, but its play button goes to Loading rather
		// than straight to a level.
		Assert.Equal(81, PlayerPrefs.GetInt("Level"));
		Assert.Equal("false", PlayerPrefs.GetString("isLevelLock81"));
		Click("shareGui");
		Assert.Equal(1, Object.FindObjectOfType<JFacebook>().posts);
		Click("retryGui");
		Assert.Equal(80, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Level80", Application.loadedLevelName);
		Open<GameWin>("GameWin");
		Click("playGui");
		Assert.Equal("Loading", Application.loadedLevelName);
		EngineHost.LoadScene("Level80");
		Open<GameWin>("GameWin");
		Click("homeGui");
		Assert.Equal("MenuPage", Application.loadedLevelName);
	}

	[Fact]
	public void EveryFifteenthResultPageAsksForARating()
	{
		StartLevel();
		// Starting at 13, the first result page only moves the counter to 14. The next one finds
		// 14, opens the rating page, sets timeScale to 0 and resets the counter to 0.
		PlayerPrefs.SetInt("RateDisplay", 13);
		Open<LevelComplete>("LevelComplete");
		Assert.Null(GameObject.Find("syveNixRatePage(Clone)"));
		Assert.Equal(14, PlayerPrefs.GetInt("RateDisplay"));
		EngineHost.LoadScene("Level1");
		// Instantiated directly with a single Step instead of Open; the rating page is up after
		// that one frame.
		Object.Instantiate(Resources.Load("LevelComplete"));
		EngineHost.Step();
		Assert.NotNull(GameObject.Find("syveNixRatePage(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("RateDisplay"));
	}

	[Fact]
	public void LevelFailedRetriesGoesHomeAndShowsMoreGames()
	{
		StartLevel();
		Open<LevelFailed>("LevelFailed");
		Click("moreGameGui");
		Assert.Equal(1, Object.FindObjectOfType<JAdController>().moreGamesShown);
		// Retry reloads Level1 and removes the failed page; Escape from the page goes to
		// SelectionPage.
		Click("retryGui");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Null(GameObject.Find("LevelFailed(Clone)"));
		Open<LevelFailed>("LevelFailed");
		Key(KeyCode.Escape);
		Assert.Equal("SelectionPage", Application.loadedLevelName);
	}

	[Fact]
	public void AboutPageGoesHomeAndShowsMoreGames()
	{
		MenuScene.Register();
		EngineHost.AddScene("AboutPage", () =>
		{
			MainCamera();
			// The ad controller is added to the page root, where FindObjectOfType finds it.
			Page<AboutPage>("AboutPage").gameObject.AddComponent<JAdController>();
		});
		EngineHost.LoadScene("AboutPage");
		EngineHost.Run(1);
		Click("MoreGames");
		Assert.Equal(1, Object.FindObjectOfType<JAdController>().moreGamesShown);
		Click("Home");
		Assert.Equal("MenuPage", Application.loadedLevelName);
		EngineHost.LoadScene("AboutPage");
		Key(KeyCode.Escape);
		Assert.Equal("MenuPage", Application.loadedLevelName);
	}

	[Fact]
	public void StoreBuysThroughTheBillingServiceWhichAnswersUnpaid()
	{
		MenuScene.Register();
		EngineHost.AddScene("StorePage", () =>
		{
			MainCamera();
			Page<StorePage>("StorePage").gameObject.AddComponent<JInApp>();
		});
		EngineHost.LoadScene("StorePage");
		EngineHost.Run(1.5f);
		Click("buy1");
		Click("buy2");
		Click("buy3");
		// Unpaid answers record the product names in button order and grant nothing: NoAds stays
		// 0, level 3's lock pref stays unset and no gold arrows are added.
		Assert.Equal(new[] { "NoAds", "Item1", "Item2" }, Object.FindObjectOfType<JInApp>().asked);
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
		Assert.Equal("", PlayerPrefs.GetString("isLevelLock3"));
		Assert.Equal(0, PlayerPrefs.GetInt("NoOfGoldArrow"));

		foreach (string buy in new[] { "buy1", "buy2", "buy3" })
		{
			// answerPaid is false again after each click, so it is set before every buy. The scene
			// stays StorePage throughout.
			Object.FindObjectOfType<JInApp>().answerPaid = true;
			Click(buy);
			Assert.Equal("StorePage", Application.loadedLevelName);
			Assert.False(Object.FindObjectOfType<JInApp>().answerPaid);
			EngineHost.Run(1.5f);
		}
		// The three paid buys remove ads, unlock level 14 and give 20 silver arrows.
		Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
		Assert.Equal("false", PlayerPrefs.GetString("isLevelLock14"));
		Assert.Equal(20, PlayerPrefs.GetInt("NoOfSilverArrow"));

		Key(KeyCode.Escape);
		// Escape leaves for the menu after a delay of between 0.7 and 0.9 seconds.
		EngineHost.Run(0.7f);
		Assert.Equal("StorePage", Application.loadedLevelName);
		EngineHost.Run(0.2f);
		Assert.Equal("MenuPage", Application.loadedLevelName);
	}
}
