// Test helper: the player's scene, built with a temporary data folder, driven as the player does.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public readonly StringWriter Out = new StringWriter();

	/// <summary>The game's static fields as a new process has them.</summary>
	static readonly (FieldInfo, object)[] statics = typeof(Manager).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	/// <summary>A new game in the language; prefs, when given, are the saved lines it starts with.</summary>
	public Game(string lang = "en_US.UTF-8", string[] prefs = null)
	{
		Environment.SetEnvironmentVariable("LANG", lang);
		Engine.DataDir = Dir;
		Engine.PrefsFile = Path.Combine(Dir, "prefs.txt");
		if (prefs != null)
		{
			Directory.CreateDirectory(Dir);
			File.WriteAllLines(Engine.PrefsFile, prefs);
		}
		Restart();
	}

	/// <summary>Ends the scene and starts the game again on the same saved data, its statics fresh as in a new process.</summary>
	public void Restart()
	{
		Engine.Reset();
		foreach (var (f, v) in statics) f.SetValue(null, v);
		Engine.Out = Out;
		Application.platform = RuntimePlatform.Android;
		Scene.Build();
		Engine.Load();
		Engine.Frame();
	}

	public string Screen => string.Join("\n", Engine.DrawList());
	public string Printed => Out.ToString();
	public bool Shows(string line) => Engine.DrawList().Any(l => l.Trim() == line);
	public void Click(string name, string value = null) => Engine.Click(name, value);
	public static GameObject Find(string name) => Engine.Find(name);
	public static int Count(string name) => Engine.Objects().Count(l => l.TrimStart().StartsWith(name + " "));

	public void Dispose()
	{
		Engine.Reset();
		Engine.Out = Console.Out;
		if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
	}
}
