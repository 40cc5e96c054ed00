using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the host's part: loads the MenuPage scene, lets the menu tween in, then reads commands
/// from standard input: click NAME, key NAME (a KeyCode), wait SECONDS. After each it prints the
/// loaded scene and what shows.
/// </summary>
public static class Program
{
	public static void Main()
	{
		EngineHost.Reset();
		MenuScene.Register();
		EngineHost.LoadScene("MenuPage");
		EngineHost.Run(4);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2) continue;
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "click")
			{
				GUITexture target = Object.FindObjectsOfType<GUITexture>().FirstOrDefault(t => t.name == words[1]);
				if (target == null) Console.WriteLine("nothing named " + words[1] + " shows");
				else EngineHost.Click(target);
			}
			else if (words[0] == "key" && Enum.TryParse(words[1], true, out KeyCode key))
			{
				EngineHost.Key(key);
				EngineHost.Step();
			}
			else if (words[0] == "wait" && float.TryParse(words[1], out float seconds))
				EngineHost.Run(seconds);
			else
				Console.WriteLine("commands: click NAME, key NAME, wait SECONDS");
			Show();
		}
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (Component c in Object.FindObjectsOfType<Behaviour>())
		{
			Rect r = c is GUITexture t ? t.GetScreenRect() : new Rect(c.transform.position.x * Screen.width, c.transform.position.y * Screen.height, 1, 1);
			bool onScreen = r.x < Screen.width && r.x + r.width > 0 && r.y < Screen.height && r.y + r.height > 0;
			if (c is GUITexture && ((Behaviour)c).enabled && onScreen) Console.WriteLine("  " + c.name);
			if (c is GUIText s && s.enabled && onScreen) Console.WriteLine("  " + c.name + ": " + s.text);
		}
	}
}
