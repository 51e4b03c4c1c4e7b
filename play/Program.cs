// The start: does the engine's part. It runs the stand-in's frames on the input typed or piped on
// standard input and prints what is on screen.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program 
{
	public static void Main()
	{
		Levels.Register();
		Loop.Load("Mainmenu");
		string shown = null;
		for (string line; !Loop.Quit && (line = Console.ReadLine()) != null;) {
			Step(line);
			string screen = OnScreen();
			if (!Loop.Quit && screen != shown) {
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:0.00} ", Time.time) + screen);
				shown = screen;
			}
		}
	}

	// "N items" runs N frames; items are "Name=value" axes and held names, separated by commas.
	public static void Step(string aLine)
	{
		int frames;
		string[] parts = aLine.Split(' ', 2);
		if (int.TryParse(parts[0], out frames)) {
			aLine = parts.Length > 1 ? parts[1] : string.Empty;
		} else {
			frames = 1;
		}
		Input.held.Clear();
		Input.axes.Clear();
		foreach (string item in aLine.Split(',')) {
			string[] pair = item.Split('=');
			if (pair.Length == 2) {
				Input.axes[pair[0].Trim()] = float.Parse(pair[1], CultureInfo.InvariantCulture);
			} else if (item.Trim() != string.Empty) {
				Input.held.Add(item.Trim());
			}
		}
		for (int i = 0; i < frames && !Loop.Quit; ++i) {
			Loop.Frame();
		}
	}

	// The camera, its background, then every active text that is not empty.
	public static string OnScreen()
	{
		Vector3 p = Camera.main.transform.position;
		Color c = Camera.main.backgroundColor;
		string screen = string.Format(CultureInfo.InvariantCulture, "cam=({0:0.0}, {1:0.0}, {2:0.0}) bg=({3:0.00}, {4:0.00}, {5:0.00})", p.x, p.y, p.z, c.r, c.g, c.b);
		foreach (TextMesh text in Loop.All<TextMesh>()) {
			if (!string.IsNullOrEmpty(text.text)) {
				screen += " | " + text.text;
			}
		}
		return screen;
	}
}
