/*
 * Plays whole levels through simulated touches, clicks and keys. It checks the bow drag and the
 * shot, scoring and stars, win and fail pages and the timing they appear with, that those pages
 * exclude each other, and that special arrows are taken from their prefs stock.
 */
using UnityEngine;
using Xunit;

public class PlayTests : LevelTest
{
	[Fact]
	public void DragAndReleaseFiresAnArrowFromTheBow()
	{
		StartLevel();
		EngineHost.Touch(TouchPhase.Began, Handle);
		EngineHost.Step();
		// Each move goes 50 left and 20 down from the handle, so after three moves the touch is at
		// Handle-(150, 60), the same point as the release below.
		for (int i = 1; i <= 3; i++)
		{
			EngineHost.Touch(TouchPhase.Moved, Handle - new Vector2(50 * i, 20 * i));
			EngineHost.Step();
		}
		Vector3 drawn = GameObject.Find("DragObjC").transform.position - GameObject.Find("Pivot").transform.position;
		// The drag angle in degrees plus 360 turns a negative angle such as -20 into 340, the 0 to
		// 360 range in which eulerAngles reports.
		Assert.Equal(Mathf.Atan2(drawn.y, drawn.x) * Mathf.Rad2Deg + 360, GameObject.Find("Arm").transform.eulerAngles.z, 2);
		Vector3 pulled = GameObject.Find("DragHandle").transform.position - GameObject.Find("Pivot").transform.position;
		// The power bar's x scale is -0.15 times the pull length; a pull of 2 gives -0.3.
		Assert.Equal(-pulled.magnitude * 0.15f, GameObject.Find("PowerBar").transform.localScale.x, 3);
		Assert.Equal(GameObject.Find("DragHandle").transform.position.x, GameObject.Find("Thread").GetComponent<LineRenderer>().GetPosition(1).x, 3);
		Assert.Null(GameObject.Find("Arrow(Clone)"));

		EngineHost.Touch(TouchPhase.Ended, Handle - new Vector2(150, 60));
		EngineHost.Step();
		// The expected launch speed is the distance from the drag point to the load point at the
		// moment of release.
		float speed = (GameObject.Find("DragObjC").transform.position - GameObject.Find("LoadPoint").transform.position).magnitude;
		GameObject arrow = GameObject.Find("Arrow(Clone)");
		Assert.Equal(GameObject.Find("LoadPoint").transform.position.x, arrow.transform.position.x, 3);
		Assert.Equal(2, Game.NumberofArrows);
		Assert.Equal("Arrow : 2", Find<GUIText>("noOfArrowText").text);

		EngineHost.Step();
		// The speed and velocity are checked one step after the release, not in the release frame
		// itself.
		Assert.Equal(speed, StaticManager.arrowSpeed, 3);
		Vector2 velocity = arrow.GetComponent<Rigidbody2D>().velocity;
		Assert.InRange(velocity.magnitude, speed - 0.2f, speed + 0.2f);
		Assert.True(velocity.x > 0, "the arrow flies away from the drag");
		Assert.Single(Object.FindObjectsOfType<ArrowHandler>());
	}

	[Fact]
	public void HittingTheAppleWinsAfterTheWaitWithStarsForArrowsLeft()
	{
		StartLevel();
		Hit("AppleHead", Shoot());
		Assert.Equal(100, PlayerPrefs.GetInt("Score"));
		Assert.Equal("Score : 100", Find<GUIText>("scoreText").text);
		EngineHost.Step();
		Assert.Null(GameObject.Find("AppleHead"));

		// The win page must appear between 2.4 and 2.6 s after the step that follows the hit.
		EngineHost.Run(2.4f);
		Assert.Null(GameObject.Find("LevelComplete(Clone)"));
		EngineHost.Run(0.2f);
		Assert.NotNull(GameObject.Find("LevelComplete(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("Star"));
		Assert.Null(GameObject.Find("pause"));
	}

	[Fact]
	public void FromLevelEightyTheWinShowsGameWin()
	{
		StartLevel(80);
		// A copy renamed AppleHead makes two targets; the step between the hits lets the first be
		// destroyed, so the second Hit finds the copy. Two hits of 100 give the TotalScore of 200.
		Object.Instantiate(GameObject.Find("AppleHead")).name = "AppleHead";
		GameObject arrow = Shoot();
		Hit("AppleHead", arrow);
		EngineHost.Step();
		Hit("AppleHead", arrow);
		EngineHost.Run(3);
		Assert.Single(Object.FindObjectsOfType<GameWin>());
		Assert.Null(GameObject.Find("LevelComplete(Clone)"));
		Assert.Equal(81, PlayerPrefs.GetInt("Level"));
		Assert.Equal(200, PlayerPrefs.GetInt("TotalScore"));
	}

	[Theory]
	[InlineData(3, 3)]
	[InlineData(1, 2)]
	[InlineData(0, 1)]
	public void StarsFollowTheArrowsLeft(int arrowsLeft, int stars)
	{
		StartLevel();
		Game.NumberofArrows = arrowsLeft;
		Game.SendMessage("SetTheStars");
		Assert.Equal(stars, PlayerPrefs.GetInt("Star"));
	}

	[Fact]
	public void HittingTheEnemyShowsThePartDropsTheAppleAndFails()
	{
		StartLevel();
		Hit("Head", Shoot());
		EngineHost.Run(1);
		Assert.NotNull(GameObject.Find("HeadHit"));
		Assert.False(Find<SpriteRenderer>("Enemy").enabled);
		Assert.True(Find<Transform>("AppleHead").position.y < 0);
		Assert.Null(GameObject.Find("Arrow(Clone)"));
		EngineHost.Run(0.6f);
		Assert.NotNull(GameObject.Find("LevelFailed(Clone)"));
	}

	[Fact]
	public void TheLastArrowLeavingTheViewFails()
	{
		// The two tests differ only in StartLevel's second argument, which their names tie to the
		// arrows left.
		StartLevel(1, 1);
		Shoot();
		EngineHost.Run(3);
		Assert.Null(GameObject.Find("Arrow(Clone)"));
		Assert.Null(GameObject.Find("LevelFailed(Clone)"));
		// The failure page comes only between 3 s and 4.5 s, after the arrow has gone.
		EngineHost.Run(1.5f);
		Assert.NotNull(GameObject.Find("LevelFailed(Clone)"));
	}

	[Fact]
	public void AnArrowLeavingTheViewWithArrowsLeftDoesNotFail()
	{
		StartLevel(1, 2);
		Shoot();
		EngineHost.Run(6);
		Assert.Null(GameObject.Find("LevelFailed(Clone)"));
	}

	[Fact]
	public void TheResultPagesShutEachOtherOut()
	{
		StartLevel();
		GameObject arrow = Shoot();
		Hit("AppleHead", arrow);
		Hit("Head", arrow);
		EngineHost.Run(6);
		Assert.NotNull(GameObject.Find("LevelFailed(Clone)"));
		Assert.Null(GameObject.Find("LevelComplete(Clone)"));
		// Hitting the apple and then the head must end in one failure page and no win.
		Assert.Single(Object.FindObjectsOfType<LevelFailed>());

		EngineHost.Reset();
		StartLevel();
		Game.SendMessage("LevelFailedByTime");
		EngineHost.Run(2);
		// After a timed failure, a later completion check and the apple's removal must not bring
		// up the win page.
		Game.SendMessage("CheckForLevelComplete");
		Object.Destroy(GameObject.Find("AppleHead"));
		EngineHost.Run(3);
		Assert.Null(GameObject.Find("LevelComplete(Clone)"));
	}

	[Fact]
	public void SpecialArrowsComeFromTheirStockAndShowOnTheBow()
	{
		PlayerPrefs.SetInt("NoOfGoldArrow", 1);
		PlayerPrefs.SetInt("NoOfFireArrow", 1);
		StartLevel();
		Click("special");
		EngineHost.Run(1.5f);
		Assert.Equal("uniqOpen", Find<GUITexture>("special").texture.name);
		Assert.Equal(0.63f, Find<Transform>("gold").position.x, 3);

		Click("silver");
		// No silver stock was set, so clicking silver spends nothing and leaves the plain Arrow.
		Assert.Equal(0, PlayerPrefs.GetInt("NoOfSilverArrow"));
		Assert.Equal("Arrow", GameManager.nameOfArrow);
		Click("gold");
		Assert.Equal(0, PlayerPrefs.GetInt("NoOfGoldArrow"));
		Assert.Equal("0", Find<GUIText>("arrowGoldText").text);
		Assert.Equal("ArrowGold", GameManager.nameOfArrow);
		Assert.Equal("uniq", Find<GUITexture>("special").texture.name);

		EngineHost.Touch(TouchPhase.Began, Handle);
		EngineHost.Step();
		EngineHost.Touch(TouchPhase.Moved, Handle - new Vector2(100, 0));
		EngineHost.Step();
		Assert.NotNull(GameObject.Find("GoldenEffect"));
		EngineHost.Touch(TouchPhase.Ended, Handle - new Vector2(100, 0));
		EngineHost.Step();
		Assert.NotNull(GameObject.Find("ArrowGold(Clone)"));
		Assert.Null(GameObject.Find("GoldenEffect"));
		// Firing uses up the chosen special arrow and its glow; the next one is plain again.
		Assert.Equal("Arrow", GameManager.nameOfArrow);

		EngineHost.Run(1.5f);
		Click("special");
		EngineHost.Run(1.5f);
		Click("fire");
		Assert.NotNull(GameObject.Find("FireObj(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("NoOfFireArrow"));
		EngineHost.Run(1.5f);
		Click("fire");
		// With the fire stock at 0, a second click must not add another FireObj.
		Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "FireObj(Clone)");
	}
}
