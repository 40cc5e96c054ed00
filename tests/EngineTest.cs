using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: tests run one at a time, each on a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
	protected EngineTest()
	{
		EngineHost.Reset();
		UsingDragRotation.count = 0;
		mute.mute1 = false;
	}

	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static void Click(string name) { EngineHost.Click(Find<GUITexture>(name)); }

	protected static void Key(KeyCode key)
	{
		EngineHost.Key(key);
		EngineHost.Step();
	}

	protected static GUITexture Gui(string name, float x, float y, float width = 100, float height = 100, Transform parent = null)
	{
		return MenuScene.Gui(name, x, y, width, height, parent);
	}

	/// <summary>A page root holding its script and, for each GUITexture and GUIText field, a child
	/// of that name; the textures stand apart in rows so each can be clicked.</summary>
	protected static T Page<T>(string name) where T : Component
	{
		var root = new GameObject(name);
		T page = root.AddComponent<T>();
		int i = 0;
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			if (f.FieldType == typeof(GUITexture))
				f.SetValue(page, Gui(f.Name, 0.02f + 0.105f * (i % 9), 0.1f + 0.2f * (i++ / 9), 100, 100, root.transform));
			else if (f.FieldType == typeof(GUIText))
			{
				GUIText text = new GameObject(f.Name).AddComponent<GUIText>();
				text.transform.parent = root.transform;
				f.SetValue(page, text);
			}
		}
		return page;
	}

	/// <summary>A finger pressed at one point, moved to another over a few frames and lifted.</summary>
	protected static void Drag(Vector2 from, Vector2 to)
	{
		EngineHost.Touch(TouchPhase.Began, from);
		EngineHost.Step();
		for (int i = 1; i <= 5; i++)
		{
			EngineHost.Touch(TouchPhase.Moved, from + (to - from) * (i / 5f));
			EngineHost.Step();
		}
		EngineHost.Touch(TouchPhase.Ended, to);
		EngineHost.Step();
	}

	protected static GameObject Child(string name, Transform parent, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	protected static GameObject MainCamera()
	{
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		return camera;
	}

	/// <summary>The menu as the example starts it; past the first launch the bonus is not due.</summary>
	protected static void StartMenu(bool firstLaunch)
	{
		if (!firstLaunch)
		{
			PlayerPrefs.SetInt("FirstTime", 1);
			PlayerPrefs.SetString("Bonus1NextTime", DateTime.Now.AddHours(1).ToString());
		}
		MenuScene.Register();
		EngineHost.LoadScene("MenuPage");
		EngineHost.Run(4);
	}
}
