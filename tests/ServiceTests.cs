/*
 * Tests drive the game's services object through sign-in, score and achievement submission,
 * Java-side callbacks and ad display. Each test starts a menu or level, calls a services method,
 * then plays back the answer the Java side would send. It then checks the sign-in button and
 * avatar textures, the Asked request log, PlayerPrefs, spawned message and dialog objects, or the
 * banner listener's events. The last test builds its own listener and proxy and needs no scene.
 */
using System.Collections.Generic;
using AdMarvelAndroidAds;
using UnityEngine;
using Xunit;

public class ServiceTests : LevelTest
{
	/// <summary>
	/// The getter runs FindObjectOfType on every access, so after a scene load it finds the new
	/// scene's services object.
	/// </summary>
	static JGameServices Services { get { return Object.FindObjectOfType<JGameServices>(); } }

	/// <summary>
	/// Ordered log of requests sent to the Play manager; tests compare it whole, so both order and
	/// count matter.
	/// </summary>
	static List<string> Asked { get { return GooglePlayManager.instance.asked; } }

	[Fact]
	public void SignInResultsReachTheButtonMenuAndAvatar()
	{
		StartMenu(false);
		GUITexture signIn = Find<GUITexture>("signIn");
		GoogleAvatar avatar = Gui("avatar", 0.9f, 0.9f).gameObject.AddComponent<GoogleAvatar>();
		avatar.textures = new Texture[] { new Texture2D { name = "noAvatar" } };

		Services.showLeaderBoard();
		Assert.Equal(GPConnectionState.STATE_CONNECTING, GooglePlayConnection.state);
		Assert.False(Services.isAlreadyConnected());
		// A nonzero result code with no texture must leave the button signed out and the default
		// avatar in place. The leaderboard call made before connecting must add nothing to Asked.
		GooglePlayConnection.instance.OnConnectionResult(7, null);
		Assert.Equal("signedOut", signIn.texture.name);
		Assert.Equal("noAvatar", avatar.GetComponent<GUITexture>().texture.name);
		Assert.True(signIn.gameObject.activeSelf);
		Assert.Empty(Asked);

		Services.SignIn();
		// Code 0 counts as connected, and the texture passed here becomes the avatar's texture.
		GooglePlayConnection.instance.OnConnectionResult(0, new Texture2D { name = "me" });
		Assert.True(Services.isAlreadyConnected());
		Assert.Equal("signedIn", signIn.texture.name);
		Assert.False(signIn.gameObject.activeSelf);
		Assert.Equal("me", avatar.GetComponent<GUITexture>().texture.name);
		Services.showLeaderBoard();
		Services.showAchievementsUI();
		// Once connected, each UI call is logged in the order it was made.
		Assert.Equal(new[] { "ShowLeaderBoardById CgkIuvbdgosBEAIQBw", "ShowAchievementsUI" }, Asked);

		Services.SignOut();
		Assert.False(Services.isAlreadyConnected());
		Services.clearDefaultAccount();
		Assert.True(GooglePlusAPI.instance.defaultAccountCleared);
	}

	[Fact]
	public void ScoresAndAchievementsGoToTheService()
	{
		StartMenu(false);
		Services.submitScore(300);
		Services.UnLockAch(3);
		Services.UnLockAch(11);
		PlayerPrefs.SetInt("Level", 10);
		// With Level set to 10, this parameterless call logs three more unlocks after the two
		// explicit ones, five entries in all.
		Services.UnLockAch();
		Assert.Equal(new[] { "SubmitScore leaderboard_best_player 300", "UnlockAchievementById CgkIs7_zvq4fEAIQAg",
			"UnlockAchievementById CgkIuvbdgosBEAIQBA", "UnlockAchievementById CgkIuvbdgosBEAIQBQ", "UnlockAchievementById CgkIuvbdgosBEAIQBg" }, Asked);
		// Each explicit unlock also stores 1 under its own key.
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Ach3"), PlayerPrefs.GetInt("Ach11") });
	}

	[Fact]
	public void AnswersOfTheJavaSideOpenMessagesAndDialogs()
	{
		StartMenu(false);
		Services.RequestAdvertisingId();
		Assert.True(GooglePlayUtils.instance.advertisingIdAsked);
		GooglePlayUtils.instance.OnAdvertisingIdLoaded("abc");
		// A second answer is ignored: only one message exists and it keeps "abc".
		GooglePlayUtils.instance.OnAdvertisingIdLoaded("again");
		Assert.Equal("Advertising Id: abc", Object.FindObjectOfType<AndroidMessage>().message);
		Assert.Single(Object.FindObjectsOfType<AndroidMessage>());
		Services.RequestAdvertisingId();
		// A null id yields a second message, titled Failed.
		GooglePlayUtils.instance.OnAdvertisingIdLoaded(null);
		Assert.Equal("Failed", Object.FindObjectsOfType<AndroidMessage>()[1].title);

		GooglePlayManager.instance.OnPendingGameRequests(new List<GPGameRequest> { new GPGameRequest() });
		Object.FindObjectOfType<AndroidDialog>().OnButton(AndroidDialogResult.YES);
		Assert.Equal(new[] { "ShowRequestsAccepDialog" }, Asked);
		EngineHost.Step();

		GooglePlayManager.instance.OnDeviceAccountsLoaded(new List<string> { "a@x", "b@x" });
		AndroidDialog accounts = Object.FindObjectOfType<AndroidDialog>();
		Assert.Equal("Device contains following google accounts:\na@x\nb@x\n", accounts.message);
		// Answering YES takes the first listed account, a@x, and starts connecting.
		accounts.OnButton(AndroidDialogResult.YES);
		Assert.Equal("a@x", GooglePlayConnection.instance.account);
		Assert.Equal(GPConnectionState.STATE_CONNECTING, GooglePlayConnection.state);
		EngineHost.Step();

		// Once the scene is gone, its listeners are too.
		EngineHost.LoadScene("SelectionPage");
		// After the scene change, neither callback may open a dialog.
		GooglePlayManager.instance.OnPendingGameRequests(new List<GPGameRequest>());
		GooglePlayConnection.instance.OnConnectionResult(0, null);
		Assert.Null(Object.FindObjectOfType<AndroidDialog>());
	}

	[Fact]
	public void PagesShowAdsUntilNoAdsIsBought()
	{
		StartLevel();
		JAdController ads = Object.FindObjectOfType<JAdController>();
		// Pausing shows the banner, and resuming then running one second leaves lastAd null.
		Click("pause");
		Assert.True(ads.bannerShown);
		Click("playGui");
		EngineHost.Run(1);
		Assert.Null(ads.lastAd);
		// The LevelComplete prefab shows the banner and records "levelcom" as the last ad.
		Object.Instantiate(Resources.Load("LevelComplete"));
		EngineHost.Run(1);
		Assert.True(ads.bannerShown);
		Assert.Equal("levelcom", ads.lastAd);

		// The flag is set before the scene reloads, so GameWin must show neither a banner nor an
		// ad.
		PlayerPrefs.SetInt("NoAds", 1);
		EngineHost.LoadScene("Level1");
		ads = Object.FindObjectOfType<JAdController>();
		Object.Instantiate(Resources.Load("GameWin"));
		EngineHost.Run(1);
		Assert.False(ads.bannerShown);
		Assert.Null(ads.lastAd);
	}

	[Fact]
	public void JavaBannerCallbacksReachTheListener()
	{
		var listener = new BannerAdListener();
		var got = new List<string>();
		listener.AdMarvelAdReceived += () => got.Add("received");
		listener.AdMarvelAdFailedToReceive += reason => got.Add("failed " + reason);
		listener.AdMarvelAdClosed += () => got.Add("closed");
		listener.AdMarvelAdClicked += () => got.Add("clicked");
		listener.AdMarvelAdRequested += () => got.Add("requested");
		listener.AdMarvelAdExpanded += () => got.Add("expanded");
		listener.OnAudioStop += () => got.Add("audio stop");
		listener.OnAudioStart += () => got.Add("audio start");
		listener.OnAdMarvelVideoEvent += e => got.Add("video " + e);
		// The proxy maps Java method names passed to Invoke onto the listener's events.
		var proxy = new AdMarvelBannerAdListener(listener);

		foreach (string call in new[] { "onReceiveAd", "onClosedAd", "onClickedAd", "onRequestAd", "onExpand", "onAudioStop", "onAudioStart" })
			proxy.Invoke(call, new object[0]);
		// The single argument comes through unchanged as the failure reason.
		proxy.Invoke("onFailedToReceiveAd", new object[] { "no fill" });
		proxy.Invoke("onAdMarvelVideoEvent", new object[] { "start" });
		Assert.Equal(new[] { "received", "closed", "clicked", "requested", "expanded", "audio stop", "audio start", "failed no fill", "video start" }, got);
	}
}
