// Stand-in for the Unity engine (UnityEngine): screen, application, log, saved preferences,
// resources and textures. Only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Fixed, settable sizes here; Unity reports the real screen.
		/// </summary>
		public static int width = 640;
		public static int height = 960;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>
		/// A settable field fixed to Android in this stub; in Unity it is read-only and reports the
		/// running platform.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string dataPath => Folder("data");
		public static string persistentDataPath => Folder("persistent");
		public static string temporaryCachePath => Folder("cache");
		public static void OpenURL(string url) => Engine.Print("open URL: " + url);
		public static void Quit() { Engine.Print("quit"); Engine.Quit = true; }
		internal static string Folder(string name) => Directory.CreateDirectory(Path.GetFullPath(Path.Combine(Engine.DataDir, name))).FullName;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print("log: " + message);
	}

	public static class WWW
	{
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	/// <summary>Kept in a text file (Engine.PrefsFile), one "key=value" a line, written on every change.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists(Engine.PrefsFile)
			? File.ReadAllLines(Engine.PrefsFile).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void DeleteAll() { Values.Clear(); Write(); }

		static void Set(string key, string value) { Values[key] = value; Write(); }

		static void Write()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsFile)));
			File.WriteAllLines(Engine.PrefsFile, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.assets.TryGetValue(path, out var a) ? a : null;
		/// <summary>
		/// Does nothing and returns nothing here, where Unity frees unused assets asynchronously.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class GUISkin : Object { }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>A PNG of the texture's pixels: a blank (transparent) image.</summary>
		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			header.Write(BigEndian(width));
			header.Write(BigEndian(height));
			header.Write(new byte[] { 8, 6, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			var data = new MemoryStream();
			using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
				z.Write(new byte[(width * 4 + 1) * height]);
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BigEndian(int v) => BitConverter.GetBytes(v).Reverse().ToArray();

		static void Chunk(Stream s, string type, byte[] data)
		{
			var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (var b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			s.Write(BigEndian(data.Length));
			s.Write(body);
			s.Write(BigEndian((int)~crc));
		}
	}
}
