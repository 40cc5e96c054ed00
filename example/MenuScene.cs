/*
 * Registers the MenuPage scene and the MenuBgSound resource with EngineHost. Register must run
 * before EngineHost.LoadScene("MenuPage"), which then calls Build. Build creates the camera,
 * services and menu objects and fills the fields of MenuPage, mute, SignInGoogle, SubTimer and
 * TodayBonus. Gui places each GUITexture at a screen fraction and sizes it by its pixel inset.
 */
using UnityEngine;

/// <summary>
/// The MenuPage scene and the MenuBgSound prefab, built as the game's scene holds them: a main
/// camera, the first-launch prefs, the game services and the service stand-ins, the menu with its
/// buttons placed apart, the sound button, the exit prompt, the help panel and the bonus popup.
/// </summary>
public static class MenuScene
{
	public static void Register()
	{
		// Made inside AddResource, so the object stays out of the scene and is only what
		// Resources.Load("MenuBgSound") returns.
		EngineHost.AddResource("MenuBgSound", () =>
		{
			var sound = new GameObject("MenuBgSound");
			sound.AddComponent<MenuBgHandler>();
			return sound;
		});
		EngineHost.AddScene("MenuPage", Build);
	}

	static void Build()
	{
		// The tag is what lets Camera.main find this camera.
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		new GameObject("PrefSetUpManager").AddComponent<PrefSetUpManager>();
		new GameObject("GameServices").AddComponent<JGameServices>();
		var services = new GameObject("Services");
		services.AddComponent<JAdController>();
		services.AddComponent<JFacebook>();
		services.AddComponent<JInApp>();

		MenuPage menu = new GameObject("MenuPage").AddComponent<MenuPage>();
		menu.bg = Gui("bg", 0, 0);
		menu.whitePanel = Gui("whitePanel", 0.2f, 0.3f);
		menu.whitePanel.color = Color.clear;
		menu.darkman = Gui("darkman", 0.2f, 1.5f);
		menu.archer = Gui("archer", -0.5f, 0.68f);
		menu.two = Gui("two", 1.5f, 0.5f);
		// Each button sits 0.1 apart in x, so each one gets its own click point; y -0.3 puts them
		// below the screen at first.
		menu.help = Gui("help", 0.02f, -0.3f);
		menu.Achivement = Gui("Achivement", 0.12f, -0.3f);
		menu.home = Gui("home", 0.22f, -0.3f);
		menu.storeBtn = Gui("storeBtn", 0.32f, -0.3f);
		menu.about = Gui("about", 0.42f, -0.3f);
		menu.Play = Gui("Play", 1.5f, 0.35f);
		menu.sound = Gui("sound", 1.5f, 0.7f);
		mute soundSwitch = menu.sound.gameObject.AddComponent<mute>();
		soundSwitch.onTexture = new Texture2D { name = "soundOn" };
		soundSwitch.offTexture = new Texture2D { name = "soundOff" };
		menu.signIn = Gui("signIn", 0.6f, -0.4f);
		SignInGoogle signInLook = menu.signIn.gameObject.AddComponent<SignInGoogle>();
		signInLook.textures = new Texture[] { new Texture2D { name = "signedOut" }, new Texture2D { name = "signedIn" } };

		// On a 1280x800 screen this rect starts at (384, 320) and is 500x200 pixels.
		menu.exitPage = Gui("exitPage", 0.3f, 0.4f, 500, 200).gameObject;
		menu.exitPage.SetActive(false);

		menu.helpObj = new GameObject("helpObj");
		// A child's localPosition is measured from this parent, so helpPanel lands at x 3.1, past
		// the screen's right edge.
		menu.helpObj.transform.position = new Vector3(3, 0, 0);
		Gui("helpPanel", 0.1f, 0.1f, 1000, 600, menu.helpObj.transform);
		menu.closebtnHelp = Gui("closebtnHelp", 0.8f, 0.75f, 100, 100, menu.helpObj.transform);

		GUIText timerText = new GameObject("BonusTimer").AddComponent<GUIText>();
		timerText.transform.position = new Vector3(0.02f, 0.95f, 0);
		SubTimer timer = timerText.gameObject.AddComponent<SubTimer>();
		timer.timeTextGui = timerText;
		timer.prefString = "Bonus1NextTime";
		timer.dicKeyType = "bonus";
		timer.keys = new[] { "bonus" };
		timer.text = "Next bonus {0}";
		timer.emptyText = "ready";
		timer.updateDelay = 1;

		TodayBonus bonus = new GameObject("todayBonus").AddComponent<TodayBonus>();
		Gui("bonusPanel", 0.3f, 0.3f, 500, 300, bonus.transform);
		bonus.collectBtn = Gui("collect", 0.45f, 0.35f, 150, 60, bonus.transform);
		// Collecting the bonus calls StartNextTime on this same timer, which restarts the
		// countdown shown above.
		bonus.subTimer = timer;
		menu.todayBonus = bonus.gameObject;
		// The popup starts hidden; MenuPage shows it.
		menu.todayBonus.SetActive(false);
	}

	/// <summary>A GUITexture at a screen point (0 to 1) with scale 0, so its inset sets its size.</summary>
	public static GUITexture Gui(string name, float x, float y, float width = 0, float height = 0, Transform parent = null)
	{
		GUITexture texture = new GameObject(name).AddComponent<GUITexture>();
		texture.texture = new Texture2D { name = name };
		texture.transform.parent = parent;
		// The parent is set before the position, so x and y are measured from the parent.
		texture.transform.localPosition = new Vector3(x, y, 0);
		// A zero scale leaves the inset alone to set the rect. For example, x 0.3 with width 500
		// covers 384 to 884 on a 1280-wide screen.
		texture.transform.localScale = new Vector3(0, 0, 1);
		texture.pixelInset = new Rect(0, 0, width, height);
		return texture;
	}
}
