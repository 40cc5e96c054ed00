/*
 * Tests level pieces one at a time: each test starts a level, builds objects and scripts by hand,
 * wires their public fields, then drives the frame loop with EngineHost.Run and Step. The checks
 * read positions, sprite or texture names, prefs and time scale. Sprite and texture frames are
 * named frame0, frame1 and so on, so a check on the name shows which frame is displayed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelObjectTests : LevelTest
{
	/// <summary>
	/// Builds count objects named frame0 to frame(count-1); Frames&lt;Sprite&gt;(10) ends at
	/// frame9, which is what the frame checks compare against.
	/// </summary>
	static T[] Frames<T>(int count) where T : Object, new()
	{
		return Enumerable.Range(0, count).Select(i => new T { name = "frame" + i }).ToArray();
	}

	[Fact]
	public void PickupsSpawnArrowsAndTheMagnetPullsOne()
	{
		StartLevel();
		PinArrow pin = new GameObject("Pin").AddComponent<PinArrow>();
		pin.forceSpeed = 5;
		pin.pointToLoad = Child("PinPoint", pin.transform, 1, 2);
		var holder = new GameObject("PinHolder");
		PinArrowWithSpeed timed = Child("PinS", holder.transform).AddComponent<PinArrowWithSpeed>();
		timed.pointToLoad = Child("PinSPoint", holder.transform, -1, 2);
		timed.getSpeedFrom = new GameObject("Spinner");
		timed.getSpeedFrom.AddComponent<SpriteRenderer>();
		LoopAnimator spinner = timed.getSpeedFrom.AddComponent<LoopAnimator>();
		spinner.spriteObj = Frames<Sprite>(10);
		MagetManager magnet = new GameObject("Magnet").AddComponent<MagetManager>();
		magnet.transform.position = new Vector3(0, 3, 0);
		// Lets a tenth of a second of frames pass, so the new objects have run through frames
		// before the arrow reaches them.
		EngineHost.Run(0.1f);

		GameObject arrow = Shoot();
		// The second hit on the same pin must not add an arrow: after the PinS hit exactly two
		// PinArrow clones exist, one per pin.
		Hit("Pin", arrow);
		Hit("Pin", arrow);
		// Comparing the printed vectors checks the clone's position to the printed precision
		// instead of exact float equality.
		Assert.Equal(new Vector3(1, 2, 0).ToString(), GameObject.Find("PinArrow(Clone)").transform.position.ToString());
		// The spinner's speed is read before the hit because the expected arrowForceSpeed is that
		// speed times 0.1; a speed of 7 would give 0.7, checked to 3 decimals.
		int frame = spinner.speed;
		Hit("PinS", arrow);
		// Destroy acts at the end of a frame, so one step is needed before the pins and the holder
		// can be gone.
		EngineHost.Step();
		ArrowHandler[] spawned = Object.FindObjectsOfType<ArrowHandler>().Where(a => a.name == "PinArrow(Clone)").ToArray();
		Assert.Equal(2, spawned.Length);
		// With precision 1, the first clone's speed must round to forceSpeed 5 at one decimal
		// place.
		Assert.Equal(5, spawned[0].GetComponent<Rigidbody2D>().velocity.magnitude, 1);
		Assert.Equal(frame * 0.1f, spawned[1].arrowForceSpeed, 3);
		Assert.Equal(2, spawned[1].arrowType);
		Assert.Null(GameObject.Find("Pin"));
		Assert.Null(GameObject.Find("PinHolder"));

		Vector3 at = arrow.transform.position;
		Hit("Magnet", arrow);
		EngineHost.Step();
		Assert.Null(GameObject.Find("Arrow(Clone)"));
		GameObject dummy = GameObject.Find("DummyArrowMagnet(Clone)");
		float before = (dummy.transform.position - magnet.transform.position).magnitude;
		EngineHost.Run(1);
		// A second after the magnet takes the arrow, the dummy must be less than half its earlier
		// distance from the magnet.
		Assert.True((dummy.transform.position - magnet.transform.position).magnitude < before / 2);
	}

	[Fact]
	public void MoversAndAnimatorsRun()
	{
		StartLevel();
		MetalMover mover = new GameObject("Mover").AddComponent<MetalMover>();
		// The metal starts at x 2, between points at 0 and 4; the checks below need it under 1
		// after 1.5 s and past 1.5 again after 3 s.
		mover.point1 = Child("P1", mover.transform, 0, 0);
		mover.point2 = Child("P2", mover.transform, 4, 0);
		mover.moveTo = Child("Metal", mover.transform, 2, 0);
		var split = new GameObject("Split");
		// Zero gravity leaves only the script's push in the velocity, which directioins -1 must
		// make negative in x.
		split.AddComponent<Rigidbody2D>().gravityScale = 0;
		split.AddComponent<SplitAppleManager>().directioins = -1;
		RotateMe rotor = new GameObject("Rotor").AddComponent<RotateMe>();
		rotor.speed = 2;
		GuitextureAnimator guiAnim = Gui("GuiAnim", 0.5f, 0.5f).gameObject.AddComponent<GuitextureAnimator>();
		guiAnim.tex = Frames<Texture2D>(10);
		var once = new GameObject("Once");
		once.AddComponent<SpriteRenderer>();
		once.AddComponent<SingleAnimator>().spriteObj = Frames<Sprite>(5);
		var enemyAnim = new GameObject("EnemyAnim");
		enemyAnim.AddComponent<SpriteRenderer>();
		enemyAnim.AddComponent<TestAnimForEnemy>().spritObj = Frames<Sprite>(5);

		EngineHost.Run(1.5f);
		Assert.True(mover.moveTo.transform.localPosition.x < 1);
		Assert.True(split.GetComponent<Rigidbody2D>().velocity.x < 0);
		Assert.Equal("frame9", guiAnim.GetComponent<GUITexture>().texture.name);
		Assert.Equal(6, guiAnim.transform.position.z);
		Assert.Equal("frame4", once.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("frame4", enemyAnim.GetComponent<SpriteRenderer>().sprite.name);
		EngineHost.Run(1.5f);
		Assert.True(mover.moveTo.transform.localPosition.x > 1.5f);

		EngineHost.Touch(TouchPhase.Began, new Vector2(600, 100));
		EngineHost.Step();
		EngineHost.Touch(TouchPhase.Moved, new Vector2(600, 300));
		EngineHost.Step();
		// A touch drag upward from y 100 to y 300 must turn the rotor by exactly its speed of 2
		// degrees.
		Assert.Equal(2, rotor.transform.eulerAngles.z, 3);
		EngineHost.Key(KeyCode.B);
		EngineHost.Step();
		// Key B fires an arrow whose z angle matches the rotor's 2 degrees.
		Assert.Equal(2, GameObject.Find("Arrow(Clone)").transform.eulerAngles.z, 3);
	}

	[Fact]
	public void HintsFadesAndScreenFitting()
	{
		StartLevel();
		HelpInGameM hints = new GameObject("Hints").AddComponent<HelpInGameM>();
		hints.helpObj1 = new GameObject("Hint1");
		hints.helpObj2 = new GameObject("Hint2");
		hints.helpObj1.SetActive(false);
		hints.helpObj2.SetActive(false);
		Sceerntofadeout fade = Gui("Fade", 0, 0).gameObject.AddComponent<Sceerntofadeout>();
		fade.GetComponent<GUITexture>().color = Color.black;
		var wide = new GameObject("Wide");
		wide.AddComponent<MultiResolution>();
		EngineHost.Step();
		// The fade texture is stretched to the 1280 pixel screen width; the wide object is scaled
		// by 1280/480, about 2.667.
		Assert.Equal(1280, fade.GetComponent<GUITexture>().pixelInset.width);
		Assert.Equal(1280 / 480f, wide.transform.localScale.x, 3);

		// Timeline: at 2.1 s hint 1 is still shown and the fade is nearly clear; by 6.1 s hint 1
		// is gone, hint 2 is shown and the fade is off; by 10.1 s hint 2 is gone.
		EngineHost.Run(2.1f);
		Assert.NotNull(GameObject.Find("Hint1"));
		Assert.True(fade.GetComponent<GUITexture>().color.a < 0.1f);
		EngineHost.Run(4);
		Assert.Null(GameObject.Find("Hint1"));
		Assert.NotNull(GameObject.Find("Hint2"));
		Assert.False(fade.GetComponent<GUITexture>().enabled);
		EngineHost.Run(4);
		Assert.Null(GameObject.Find("Hint2"));

		// On level 2 the special arrow hint plays its frames and hides.
		EngineHost.Reset();
		StartLevel(2);
		hints = new GameObject("Hints").AddComponent<HelpInGameM>();
		hints.useSpecialArrow = Gui("UseSpecial", 0.5f, 0.5f);
		hints.s = Frames<Texture2D>(3);
		EngineHost.Run(1.5f);
		// Three frames over 1.5 s must end on the last one, frame2.
		Assert.Equal("frame2", Find<GUITexture>("UseSpecial").texture.name);
		EngineHost.Run(4);
		Assert.Null(GameObject.Find("UseSpecial"));
	}

	[Fact]
	public void PausePageResumesRetriesGoesHomeAndOpensHelp()
	{
		StartLevel();
		Key(KeyCode.Escape);
		Click("pause");
		// Escape followed by the pause button must leave exactly one pause page, with time
		// stopped.
		Assert.Single(Object.FindObjectsOfType<PausePage>());
		Assert.Equal(0, Time.timeScale);
		EngineHost.Run(1);
		// The ad request shows up even with timeScale 0.
		Assert.Equal("levelpas", Object.FindObjectOfType<JAdController>().lastAd);
		Key(KeyCode.Escape);
		EngineHost.Step();
		Assert.Empty(Object.FindObjectsOfType<PausePage>());
		Assert.Equal(1, Time.timeScale);

		Click("pause");
		Click("helpBtn");
		Assert.NotNull(GameObject.Find("HelpPage2(Clone)"));
		Assert.False(Find<GUITexture>("homeGui").enabled);
		Click("homeGui");
		// The home button is disabled under the help page, so clicking it must not leave Level1.
		Assert.Equal("Level1", Application.loadedLevelName);
		Key(KeyCode.Escape);
		EngineHost.Step();
		Assert.Null(GameObject.Find("HelpPage2(Clone)"));
		Assert.True(Find<GUITexture>("homeGui").enabled);
		// Closing help with Escape goes back to the pause page, so time stays stopped.
		Assert.Equal(0, Time.timeScale);

		Click("helpBtn");
		Click("Backbtn");
		Assert.Null(GameObject.Find("HelpPage2(Clone)"));
		Assert.NotNull(GameObject.Find("PausePage(Clone)"));
		Click("playGui");
		Assert.Null(GameObject.Find("PausePage(Clone)"));
		Assert.Equal(1, Time.timeScale);

		Click("pause");
		Click("retryGui");
		// Retry reloads Level1 and restores normal time.
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Null(GameObject.Find("PausePage(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Click("pause");
		Click("homeGui");
		Assert.Equal("SelectionPage", Application.loadedLevelName);
	}
}
