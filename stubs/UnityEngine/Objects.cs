// Stand-in for the Unity engine (UnityEngine): objects, the hierarchy, components and their life
// cycle. Only the members that the game's scripts call; nothing is rendered or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get => _name; set => _name = value; }

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => (!(bool)a && !(bool)b) || ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Destroys at once here, where Unity destroys the object at the end of the current frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			if (o is GameObject g) g.Kill();
			else if (o is Component c && c is not Transform) { c.destroyed = true; c.gameObject.comps.Remove(c); }
			else o.destroyed = true;
		}

		/// <summary>
		/// Only prints a line in this stub; Unity keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) => Engine.Print("DontDestroyOnLoad " + o.name);

		/// <summary>A deep copy of the hierarchy; references inside it are pointed at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = Copy((GameObject)original, map);
			copy.name += "(Clone)";
			// Copies every instance field the subclasses declare, private ones too, where Unity
			// copies only serialized fields.
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && from is not Transform)
					for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
						foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy;
		}

		static GameObject Copy(GameObject from, Dictionary<object, object> map)
		{
			var g = new GameObject(from.name) { tag = from.tag, self = from.self };
			g.transform.position = from.transform.position;
			g.transform.rotation = from.transform.rotation;
			g.transform.localScale = from.transform.localScale;
			map[from] = g;
			map[from.transform] = g.transform;
			foreach (var c in from.comps.Where(c => c is not Transform))
				map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (var child in from.transform.children.ToList())
				Copy(child.gameObject, map).transform.parent = g.transform;
			return g;
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is Object o && map.TryGetValue(o, out var copy)) return copy;
			if (v is Array a)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			return v;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public void SendMessage(string method) => gameObject.SendMessage(method);
		/// <summary>What the player's `objects` command shows of this component.</summary>
		internal virtual string Describe() => GetType().Name;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double wake;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool self = true;
		internal readonly List<Component> comps = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));

		public void SetActive(bool value)
		{
			self = value;
			Engine.Wake(this);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (var g in Tree()) g.self = value;
			Engine.Wake(this);
		}

		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			comps.Add(c);
			if (c is MonoBehaviour m) Engine.behaviours.Add(m);
			return c;
		}

		public Component AddComponent(Type t)
		{
			var c = Attach((Component)Activator.CreateInstance(t));
			Engine.Wake(this);
			return c;
		}

		public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
		public Component GetComponent(string t) => comps.FirstOrDefault(c => c.GetType().Name == t);
		public Component[] GetComponents(Type t) => comps.Where(t.IsInstanceOfType).ToArray();

		/// <summary>Calls the method on every component of this object; with no receiver it logs an error.</summary>
		public void SendMessage(string method)
		{
			bool found = false;
			foreach (var c in comps.ToList()) found |= Engine.Call(c, method);
			if (!found) Engine.Error("SendMessage " + method + " has no receiver! (" + name + ")");
		}

		internal void Kill()
		{
			foreach (var g in Tree().ToList())
			{
				g.destroyed = true;
				foreach (var c in g.comps) c.destroyed = true;
				Engine.objects.Remove(g);
			}
			transform.parent = null;
		}

		/// <summary>
		/// Matches only the object's own name here, while Unity also reads a name containing '/' as
		/// a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public sealed class Transform : Component
	{
		Transform _parent;
		Vector3 _position;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// A plain field here: turning or scaling a transform does not carry its children, as it
		/// does in Unity.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => _parent;
			set
			{
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}

		/// <summary>The world position; moving a transform carries its children.</summary>
		public Vector3 position
		{
			get => _position;
			set
			{
				var d = value - _position;
				_position = value;
				foreach (var c in children) c.position += d;
			}
		}

		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
		public Transform FindChild(string name) => Find(name);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;
		public static Camera main => (Camera)GameObject.FindWithTag("MainCamera")?.GetComponent(typeof(Camera));

		/// <summary>Perspective: the point z units in front of the camera under the screen point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = p.z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float w = h * Screen.width / Screen.height;
			var local = new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void MovePosition(Vector3 p) => transform.position = p;
		/// <summary>No physics step: the force is kept as a change of velocity.</summary>
		public void AddForce(Vector3 force) => velocity += force / mass;
		internal override string Describe() => "Rigidbody(v " + velocity + ", mass " + mass + ")";
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class FixedJoint : Component
	{
		public float breakTorque = float.PositiveInfinity;
		public Rigidbody connectedBody;
		internal override string Describe() => "FixedJoint(to " + (connectedBody ? connectedBody.name : "none") + ")";
	}

	public class AudioSource : Component
	{
		public float pitch = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; Engine.Print("sound: play " + name + (pitch != 1 ? " (pitch " + pitch + ")" : "")); }
		public void Stop() { isPlaying = false; Engine.Print("sound: stop " + name); }
		internal override string Describe() => "AudioSource(" + (isPlaying ? "playing" : "stopped") + ", pitch " + pitch + ")";
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class SerializeField : Attribute { }
}
