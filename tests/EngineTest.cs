using System;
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
