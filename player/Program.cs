// The host: builds the scene, runs the frame loop and takes the player's typed commands, one a
// line, printing the screen's draw list and what each command brought.
// Settings (environment): GAME_DATA (folder of the saved preferences and the platform's data
// folders, default ./playerdata), GAME_PLATFORM (Android or IPhonePlayer), GAME_SCREEN (640x960).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	public static void Main()
	{
		Engine.DataDir = Environment.GetEnvironmentVariable("GAME_DATA") ?? "playerdata";
		Engine.PrefsFile = Path.Combine(Engine.DataDir, "prefs.txt");
		if (Enum.TryParse<RuntimePlatform>(Environment.GetEnvironmentVariable("GAME_PLATFORM"), out var platform)) Application.platform = platform;
		var size = (Environment.GetEnvironmentVariable("GAME_SCREEN") ?? "640x960").Split('x');
		Screen.width = int.Parse(size[0]);
		Screen.height = int.Parse(size[1]);
		Scene.Build();
		Engine.Load();
		Engine.Frame();
		foreach (var line in Engine.DrawList()) Console.WriteLine(line);
		string command;
		while (!Engine.Quit && (command = Console.ReadLine()) != null)
		{
			var a = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) continue;
			Console.WriteLine("> " + command);
			try { Run(a); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("usage: screen | click NAME [VALUE] | tap X Y | drag X1 Y1 X2 Y2 | key escape | trigger OBJECT OTHER | wait SECONDS | objects | quit"); }
		}
	}

	static void Run(string[] a)
	{
		switch (a[0])
		{
			case "screen": foreach (var line in Engine.DrawList()) Console.WriteLine(line); break;
			case "click": Engine.Click(a[1], a.Length > 2 ? F(a[2]).ToString(CultureInfo.InvariantCulture) : null); break;
			case "tap": Engine.Tap(F(a[1]), F(a[2])); break;
			case "drag": Engine.Drag(F(a[1]), F(a[2]), F(a[3]), F(a[4])); break;
			case "key" when a[1] == "escape": Engine.Key(KeyCode.Escape); break;
			case "trigger": Engine.Trigger(a[1], a[2]); break;
			case "wait": Engine.Wait(F(a[1])); break;
			case "objects": foreach (var line in Engine.Objects()) Console.WriteLine(line); break;
			case "quit": Engine.Quit = true; break;
			default: throw new FormatException();
		}
	}
}
