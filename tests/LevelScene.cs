/*
 * Builds a level scene for the tests and registers the prefabs its scripts load by name.
 * StartLevel stores the level number in PlayerPrefs, calls RegisterLevel, loads the scene and
 * steps one frame. RegisterLevel gives EngineHost a factory for each resource name and one for the
 * scene, which runs Build. Build creates the camera, the services object, a GameManager with its
 * GUI fields, the bow rig with its drag handle, power bar and thread, and an enemy carrying an
 * apple. Shoot and Hit then act in place of a player's drag and the physics trigger.
 */
using UnityEngine;

/// <summary>
/// A level scene as the game's levels hold it (camera, GameManager and its GUI, the bow rig, an
/// apple on an enemy) and the prefabs that the level scripts load.
/// </summary>
public abstract class LevelTest : EngineTest
{
	// The drag handle sits at world (-5, -1), which is screen (240, 320) at 1280x800.
	protected static readonly Vector2 Handle = new Vector2(240, 320);

	/// <summary>
	/// Looked up on every read and never cached, so it returns whatever GameManager the currently
	/// loaded scene holds.
	/// </summary>
	protected static GameManager Game { get { return Object.FindObjectOfType<GameManager>(); } }

	protected static void StartLevel(int level = 1, int arrows = 3)
	{
		// Set before the scene is loaded, so the number is already in place when any of the
		// level's scripts run.
		PlayerPrefs.SetInt("Level", level);
		RegisterLevel(level, arrows);
		EngineHost.LoadScene("Level" + level);
		EngineHost.Step();
	}

	protected static void RegisterLevel(int level, int arrows = 3)
	{
		// Each arrow prefab is named and tagged after its kind, with arrowType 0. The foreach
		// variable is fresh on each pass, so each lambda builds its own kind rather than the last
		// one.
		foreach (string kind in new[] { "Arrow", "ArrowGold", "ArrowSilver" })
			EngineHost.AddResource(kind, () => Arrow(kind, kind, 0));
		// PinArrow differs from the others in its arrowType of 1 and in carrying the plain Arrow
		// tag.
		EngineHost.AddResource("PinArrow", () => Arrow("PinArrow", "Arrow", 1));
		foreach (string plain in new[] { "DragObjC", "FireObj", "DummyArrowMagnet", "syveNixRatePage" })
			EngineHost.AddResource(plain, () => new GameObject(plain));
		EngineHost.AddResource("PausePage", () =>
		{
			PausePage pause = Page<PausePage>("PausePage");
			// The switch textures are named soundOn and soundOff, the names the sound test reads
			// back from the pause page's button.
			mute soundSwitch = pause.soundBtn.gameObject.AddComponent<mute>();
			soundSwitch.onTexture = new Texture2D { name = "soundOn" };
			soundSwitch.offTexture = new Texture2D { name = "soundOff" };
			return pause.gameObject;
		});
		EngineHost.AddResource("HelpPage2", () => Page<HelpPage>("HelpPage2").gameObject);
		EngineHost.AddResource("LevelComplete", () => Page<LevelComplete>("LevelComplete").gameObject);
		EngineHost.AddResource("GameWin", () => Page<GameWin>("GameWin").gameObject);
		EngineHost.AddResource("LevelFailed", () => Page<LevelFailed>("LevelFailed").gameObject);
		// Only the scene for this one level number is registered, and it is built with the given
		// arrow count.
		EngineHost.AddScene("Level" + level, () => Build(arrows));
	}

	static GameObject Arrow(string name, string tag, int type)
	{
		var arrow = new GameObject(name) { tag = tag };
		arrow.AddComponent<Rigidbody2D>();
		arrow.AddComponent<PolygonCollider2D>().isTrigger = true;
		arrow.AddComponent<ArrowHandler>().arrowType = type;
		return arrow;
	}

	static void Build(int arrows)
	{
		MainCamera();
		var services = new GameObject("Services");
		services.AddComponent<JGameServices>();
		services.AddComponent<JAdController>();
		services.AddComponent<JFacebook>();
		GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
		game.NumberofArrows = arrows;
		game.brillentStar = 3;
		game.bestStar = 1;
		game.retryGui = Gui("retry", 0.02f, 0.85f);
		game.HomeButton = Gui("pause", 0.12f, 0.85f);
		game.uniqTexture = new Texture2D { name = "uniq" };
		game.nextUniqTexture = new Texture2D { name = "uniqOpen" };
		game.uniqueArrowBtn = Gui("special", 0.9f, 0.1f);
		game.uniqueArrowBtn.texture = game.uniqTexture;
		game.arrowGolden = Gui("gold", 0.72f, 0.3f);
		game.arrowSilver = Gui("silver", 0.72f, 0.45f);
		game.arrowFire = Gui("fire", 0.72f, 0.6f);
		// Sets six GUIText fields by name. Each name must be a public field of GameManager:
		// GetField gives null for any other name, and SetValue on that null then throws.
		foreach (string text in new[] { "noOfArrowText", "scoreText", "levelText", "arrowGoldText", "arrowSilverText", "arrowFireText" })
			typeof(GameManager).GetField(text).SetValue(game, new GameObject(text).AddComponent<GUIText>());

		var pivot = new GameObject("Pivot");
		pivot.transform.position = new Vector3(-5, -1, 0);
		var bow = Child("Bow", pivot.transform);
		var arm = Child("Arm", bow.transform);
		// The load point sits half a unit back along the arm and is turned 180 degrees about z.
		var loadPoint = Child("LoadPoint", arm.transform, -0.5f);
		loadPoint.transform.localRotation = Quaternion.Euler(0, 0, 180);
		var handle = Child("DragHandle", pivot.transform);
		// Created at the pivot's origin and then unparented. The Handle screen point assumes it
		// keeps world position (-5, -1).
		handle.transform.parent = null;

		LookForTarget look = bow.AddComponent<LookForTarget>();
		look.childObjs = arm;
		look.childObj = Child("BowSprite", arm.transform);
		look.pivotPoint = pivot;
		look.pivotFollow = Child("PivotFollow", pivot.transform);
		look.remainingBody = Child("Body", bow.transform);

		UsingDragRotation drag = handle.AddComponent<UsingDragRotation>();
		drag.pointToLoad = loadPoint;
		drag.goldenEffect = Child("GoldenEffect", bow.transform);
		drag.silverEffect = Child("SilverEffect", bow.transform);
		drag.fireEffect = Child("FireEffect", bow.transform);
		foreach (GameObject effect in new[] { drag.goldenEffect, drag.silverEffect, drag.fireEffect })
			effect.SetActive(false);

		SpeedLengthHandler bar = new GameObject("PowerBar").AddComponent<SpeedLengthHandler>();
		bar.dragObj = handle;
		bar.mainBowObj = pivot;
		var thread = new GameObject("Thread");
		thread.AddComponent<LineRenderer>();
		thread.AddComponent<ThreadDrawer>().endPointObj = handle;

		EnemyManager enemy = new GameObject("Enemy").AddComponent<EnemyManager>();
		enemy.transform.position = new Vector3(5, -1, 0);
		enemy.gameObject.AddComponent<SpriteRenderer>();
		enemy.HeadObj = Child("HeadHit", enemy.transform);
		enemy.HeadObj.SetActive(false);
		// The head trigger sits one unit above the enemy's origin and points back at the enemy
		// through parentObj.
		EnemyBodyTrigger head = Child("Head", enemy.transform, 0, 1).AddComponent<EnemyBodyTrigger>();
		head.animationType = "AnimateHeadHit";
		head.parentObj = enemy.gameObject;

		var apple = new GameObject("AppleHead");
		// At (5, 0.5) the apple rests half a unit above the head trigger's world position of (5,
		// 0).
		apple.transform.position = new Vector3(5, 0.5f, 0);
		apple.AddComponent<AppleManager>();
		apple.AddComponent<PolygonCollider2D>().isTrigger = true;
		enemy.AppleToDrop = apple;
	}

	/// <summary>Draws the bow back and lets go; returns the arrow that was fired.</summary>
	protected static GameObject Shoot(string clone = "Arrow(Clone)")
	{
		// Pulls the handle 150 px left and 60 px down in y, from (240, 320) to (90, 260), over the
		// seven frames of Drag.
		Drag(Handle, Handle - new Vector2(150, 60));
		return GameObject.Find(clone);
	}

	/// <summary>What the physics engine does when the arrow's collider enters the target's.</summary>
	protected static void Hit(string target, GameObject arrow)
	{
		// The collider sent is the PolygonCollider2D that Arrow adds, fetched here by its base
		// type Collider2D.
		GameObject.Find(target).SendMessage("OnTriggerEnter2D", arrow.GetComponent<Collider2D>());
	}
}
