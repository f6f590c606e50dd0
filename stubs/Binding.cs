// Stand-in for the bridge to the phone's OS (Binding): the language from the machine's locale
// (LANG), Game Center (the local player signs in; the best score per board is kept and printed)
// and the photo album (a folder beside the platform's data folders).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Binding
{
	static bool signedIn;
	static readonly Dictionary<int, int> best = new Dictionary<int, int>();

	public static string CurrentLanguage()
	{
		var code = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.')[0];
		return code == "" ? "en" : code;
	}

	public static void InitGameCenter()
	{
		signedIn = true;
		Engine.Print("Game Center: local player signed in");
	}

	public static bool isGameCenterAuth() => signedIn;

	public static void SendScore(int score, int board)
	{
		if (!best.TryGetValue(board, out var b) || score > b) best[board] = score;
		Engine.Print("Game Center: board " + board + " got " + score + ", best " + best[board]);
	}

	public static void ShowLeadersBoard(int board) =>
		Engine.Print("Game Center: board " + board + (best.TryGetValue(board, out var b) ? ", best " + b : ", no score yet"));

	public static void SaveImageToAlbum(string path)
	{
		var copy = Path.Combine(Application.Folder("album"), Path.GetFileName(path));
		File.Copy(path, copy, true);
		Engine.Print("album: saved " + copy);
	}
}
