// Stand-in for the Unity engine's player loop: scene load, Awake/Start/Update/OnGUI in creation
// order, coroutines, the fixed-step clock and the input that the host's commands give. Not a
// Unity API: the player (player/) and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 1f / 30;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static bool loaded;
		internal static long frame;
		internal static (string name, string value) click;
		internal static bool clicked;

		/// <summary>Where the printed lines go (standard output, or a test's writer).</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>Settings: the PlayerPrefs file and the folder that holds the platform's data folders.</summary>
		public static string PrefsFile = "playerdata/prefs.txt";
		public static string DataDir = "playerdata";
		public static bool Quit;
		public static int Errors;

		public static void Print(string line) => Out.WriteLine(line);
		public static void Error(string line) { Errors++; Print("error: " + line); }
		static void Report(Exception e, string where) => Error(e.GetType().Name + ": " + e.Message + " in " + where + "\n" + e.StackTrace);

		/// <summary>Registers an asset for Resources.Load.</summary>
		public static void AddAsset(string path, Object asset) => assets[path] = asset;

		/// <summary>Ends the scene: every object is destroyed and the clock, input and assets start over.</summary>
		public static void Reset()
		{
			foreach (var g in objects.ToList()) g.Kill();
			behaviours.Clear();
			coroutines.Clear();
			assets.Clear();
			loaded = Quit = false;
			frame = Errors = 0;
			GUI.list.Clear();
			PlayerPrefs.values = null;
		}

		/// <summary>The scene is built: Awake for every active component, in creation order.</summary>
		public static void Load()
		{
			loaded = true;
			Wake(behaviours.ToList());
		}

		/// <summary>Awake for the components of the object and its children that have become active.</summary>
		internal static void Wake(GameObject g) => Wake(g.Tree().SelectMany(o => o.comps).OfType<MonoBehaviour>().ToList());

		static void Wake(List<MonoBehaviour> list)
		{
			if (!loaded) return;
			foreach (var m in list)
				if (!m.awoken && m.gameObject.activeInHierarchy)
				{
					m.awoken = true;
					Call(m, "Awake");
				}
		}

		/// <summary>Calls a script's method by name; an exception is printed, as Unity logs it, and play goes on.</summary>
		internal static bool Call(object target, string name, params object[] args)
		{
			var key = (target.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			if (m == null) return false;
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException, target.GetType().Name + "." + name); }
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (Resume(c)) coroutines.Add(c);
			return c;
		}

		static bool Resume(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) return false;
			}
			catch (Exception e) { Report(e, "a coroutine of " + c.owner.GetType().Name); return false; }
			c.wake = Time.now + (c.routine.Current is WaitForSeconds w ? w.seconds : Step / 2);
			return true;
		}

		static IEnumerable<MonoBehaviour> Live() => behaviours.ToList().Where(m => m && m.gameObject.activeInHierarchy);

		/// <summary>One frame: Start where due, Update, coroutines, then OnGUI into a new draw list.</summary>
		public static void Frame()
		{
			frame++;
			behaviours.RemoveAll(m => !m);
			foreach (var m in Live().Where(m => !m.started))
			{
				m.started = true;
				Call(m, "Start");
			}
			foreach (var m in Live().Where(m => m.started)) Call(m, "Update");
			foreach (var c in coroutines.ToList())
				if (!c.owner) coroutines.Remove(c);
				else if (Time.now + 1e-6 >= c.wake && !Resume(c)) coroutines.Remove(c);
			GUI.list.Clear();
			GUI.depthNow = 0;
			foreach (var m in Live())
			{
				GUI.color = new Color(1, 1, 1, 1);
				Call(m, "OnGUI");
			}
			Input.down = Input.up = Input.escapeUp = false;
			if (click.name != null && !clicked) Print("nothing named " + click.name + " to click");
			click = (null, null);
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Step); i > 0 && !Quit; i--) Frame();
		}

		/// <summary>One frame in which the first Button, Toolbar item or slider named NAME is clicked.</summary>
		public static void Click(string name, string value = null)
		{
			click = (name, value);
			clicked = false;
			Frame();
		}

		public static void Tap(float x, float y) => Drag(x, y, x, y, 0);

		/// <summary>Press at the first point, move to the second over the given frames, release.</summary>
		public static void Drag(float x1, float y1, float x2, float y2, int moves = 5)
		{
			Input.mousePosition = new Vector3(x1, y1, 0);
			Input.down = Input.held = true;
			Frame();
			Input.down = false;
			for (int i = 1; i <= moves; i++)
			{
				Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / moves, y1 + (y2 - y1) * i / moves, 0);
				Frame();
			}
			Input.held = false;
			Input.up = true;
			Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.escapeUp = key == KeyCode.Escape;
			Frame();
		}

		/// <summary>OnTriggerEnter on the first active object named obj ("Parent/Child" names a child) with the Collider of other.</summary>
		public static void Trigger(string obj, string other)
		{
			var target = Find(obj);
			var coll = Find(other)?.GetComponent(typeof(Collider));
			if (!target || !coll) { Error("no active " + (target ? other + " with a Collider" : obj)); return; }
			foreach (var c in target.comps.ToList()) Call(c, "OnTriggerEnter", coll);
		}

		public static GameObject Find(string path)
		{
			var parts = path.Split('/');
			return objects.Select(g => parts.Skip(1).Aggregate(g.name == parts[0] ? g.transform : null, (t, n) => t?.Find(n))?.gameObject)
				.FirstOrDefault(g => g != null && g.activeInHierarchy);
		}

		/// <summary>The active objects: name, tag, position, components; children indented.</summary>
		public static IEnumerable<string> Objects() => objects.Where(g => g.transform.parent == null && g.activeInHierarchy).SelectMany(g => Lines(g, ""));

		static IEnumerable<string> Lines(GameObject g, string indent) =>
			new[] { indent + g.name + " #" + g.tag + " " + g.transform.position + " [" + string.Join(", ", g.comps.Where(c => c is not Transform).Select(c => c.Describe())) + "]" }
			.Concat(g.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => Lines(c.gameObject, indent + "  ")));

		/// <summary>The last frame's draw list, one line a call, nested by Begin/End.</summary>
		public static IEnumerable<string> DrawList() => GUI.list;
	}

	public static class Time
	{
		internal static double now => Engine.frame * (double)Engine.Step;
		public static float deltaTime => Engine.Step;
		public static float time => (float)now;
		public static float realtimeSinceStartup => (float)now;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		internal static bool down, held, up, escapeUp;
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyUp(KeyCode key) => key == KeyCode.Escape && escapeUp;
	}
}
