// Stand-in for the Unity engine (UnityEngine), which can't be had here: a plain, headless stand-in,
// not an engine. No physics, rendering or sound; only the members that the scripts, the scenes and
// the host call. Engine, at the bottom, is the host's side: the frame loop, taps, touches and scene
// loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }
		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : (object)a == (object)b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Only a GameObject can be copied here: passing a component throws InvalidCastException,
		/// where Unity clones the component's whole object and returns the clone's component.
		/// </summary>
		public static Object Instantiate(Object original) => Engine.Copy((GameObject)original);
		public static void Destroy(Object o) { if (o) Engine.destroyQueue.Add(o); }
	}

	public class GameObject : Object
	{
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.roots.Add(this);
		}
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here; unlike Unity, no OnEnable or OnDisable is called.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (var mb in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(mb, methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		/// <summary>
		/// This matches the bare name only; Unity would read a name containing '/' as a path down
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;
		public Vector3 position
		{
			// World position is only the sum of local positions up the parents; Unity also applies
			// each parent's rotation and scale.
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}
		// Rotations here are about z only, as the scripts turn them.
		public Quaternion localRotation
		{
			get { double a = localEulerAngles.z * Math.PI / 360; return new Quaternion(0, 0, (float)Math.Sin(a), (float)Math.Cos(a)); }
			set => localEulerAngles = new Vector3(0, 0, ZAngle(value));
		}
		internal static float ZAngle(Quaternion q) => (float)(Math.Atan2(q.z, q.w) * 360 / Math.PI);
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this); else Engine.roots.Remove(gameObject);
				parentTransform = value;
				if (value != null) value.children.Add(this); else Engine.roots.Add(gameObject);
				position = world;
			}
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) => Engine.After(this, time, null, () => Engine.Call(this, methodName, null));
		public void StartCoroutine(string methodName)
		{
			var m = Engine.Method(GetType(), methodName);
			// Only WaitForSeconds delays by its seconds; any other yielded value, a nested
			// IEnumerator included, is a zero wait, whereas Unity runs a nested coroutine to its
			// end first.
			Engine.Step(this, methodName, (IEnumerator)m.Invoke(this, null));
		}
		public void StopCoroutine(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.coroutine == methodName);
		public void StopAllCoroutines() => Engine.timers.RemoveAll(t => t.owner == this && t.coroutine != null);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class SphereCollider : Collider { }
	public class BoxCollider : Collider { }

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Velocity is only stored: with no physics nothing moves the body, and Engine.Move sets it
		/// for one frame.
		/// </summary>
		public Vector3 velocity;
		public bool isKinematic;
		/// <summary>
		/// Sleeping here means exactly zero velocity, not Unity's energy threshold.
		/// </summary>
		public bool IsSleeping() => velocity.x == 0 && velocity.y == 0 && velocity.z == 0;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Animation : Behaviour
	{
		public string clip = "default";
		public string lastPlayed;
		public void Play() => Play(clip);
		/// <summary>
		/// Play only records the name; nothing is animated, and unlike Unity no bool is returned.
		/// </summary>
		public void Play(string animation) => lastPlayed = animation;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public AudioClip lastPlayed;
		/// <summary>
		/// Nothing sounds: both calls only record the clip, so lastPlayed holds whichever came
		/// last.
		/// </summary>
		public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
		public void Play() => lastPlayed = clip;
	}

	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, int> prefs = new SortedDictionary<string, int>(StringComparer.Ordinal);
		static string file;
		public static int GetInt(string key) => prefs.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteKey(string key) => prefs.Remove(key);
		public static void DeleteAll() => prefs.Clear();
		public static void Save()
		{
			// Without an opened file Save writes nothing, where Unity always writes to the
			// device's store.
			if (file != null) File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
		// The host keeps them in a file, as a device would; with none, they stay in memory.
		public static void Open(string path)
		{
			file = path;
			prefs.Clear();
			if (path != null && File.Exists(path))
				foreach (var line in File.ReadAllLines(path))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0) prefs[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
				}
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Logs go nowhere until the host sets output; Unity writes them to its console and log.
		/// </summary>
		public static Action<string> output = _ => { };
		public static void Log(object message) => output(Convert.ToString(message, CultureInfo.InvariantCulture));
		public static void LogWarning(object message) => output("Warning: " + message);
		public static void LogError(object message) => output("Error: " + message);
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		public static Object Load(string path)
		{
			if (!loaded.TryGetValue(path, out var prefab))
			{
				// A path with no prefab gives a new empty object named by the path, where Unity's
				// Resources.Load returns null.
				prefab = Scenes.Prefab(path) ?? new GameObject(path);
				Engine.roots.Remove(prefab);
				loaded[path] = prefab;
			}
			return prefab;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// A name not in Scenes.names gives index -1, which leaves no load pending, so nothing
		/// happens and nothing is logged; Unity reports a scene it can't find.
		/// </summary>
		public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Scenes.names, name));
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Input
	{
		/// <summary>
		/// This is true only during the frame of Engine.Tap, and only for button 0; no pointer is
		/// read.
		/// </summary>
		public static bool GetMouseButtonUp(int button) => button == 0 && Engine.tapped;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	/// <summary>What the host (examples/Play) and the tests drive: frames, taps, touches, scenes.</summary>
	public static class Engine
	{
		public const float frame = 0.02f;
		internal class Timer { public Object owner; public double at; public string coroutine; public Action act; }
		class Tween
		{
			public GameObject go; public string kind; public double start; public float time; public bool begun, loop;
			public Func<Vector3> get; public Action<Vector3> set; public Func<Vector3, Vector3> to; public Vector3 from, end; public Action done;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static List<Timer> timers = new List<Timer>();
		static List<Tween> tweens = new List<Tween>();
		internal static bool tapped;
		internal static int pendingLevel = -1;
		static double now;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static IEnumerable<GameObject> Tree(GameObject go) => new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));
		internal static IEnumerable<GameObject> Active() => roots.ToList().SelectMany(Tree).Where(g => g.activeInHierarchy);
		static IEnumerable<MonoBehaviour> Running() =>
			Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out var m))
			{
				for (var t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			return m;
		}

		/// <summary>Calls a script's method by name, as Unity's messages do; an exception is logged, as Unity logs it.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg)
		{
			var m = Method(mb.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace); }
			return true;
		}

		internal static void After(Object owner, float delay, string coroutine, Action act) =>
			timers.Add(new Timer { owner = owner, at = now + delay, coroutine = coroutine, act = act });

		internal static void Step(MonoBehaviour mb, string name, IEnumerator routine)
		{
			if (routine.MoveNext())
				After(mb, routine.Current is WaitForSeconds w ? w.seconds : 0, name, () => Step(mb, name, routine));
		}

		internal static void AddTween(string kind, GameObject go, float delay, float time, Func<Vector3> get, Action<Vector3> set,
			Func<Vector3, Vector3> to, bool loop, Action done)
		{
			// An NGUI tween is one component per object: a new Begin takes the place of the running one.
			if (kind != "iTween") StopTweens(go, kind);
			tweens.Add(new Tween { go = go, kind = kind, start = now + delay, time = time, get = get, set = set, to = to, loop = loop, done = done });
		}

		internal static void StopTweens(GameObject go, string kind) => tweens.RemoveAll(t => t.go == go && t.kind == kind);

		static bool Alive(Object o) => o is Component c ? c && c.gameObject : o;

		/// <summary>One frame: Start, Update, then game time moves on (scaled), then destroys and scene loads.</summary>
		public static void Frame()
		{
			foreach (var mb in Running().Where(b => !b.started))
			{
				mb.started = true;
				Call(mb, "Start", null);
			}
			foreach (var mb in Running().Where(b => b.started))
				Call(mb, "Update", null);
			now += frame * Time.timeScale;
			foreach (var t in timers.Where(t => t.at <= now + 1e-6).OrderBy(t => t.at).ToList())
				if (timers.Remove(t)) t.act();
			foreach (var t in tweens.Where(t => t.start <= now + 1e-6).ToList())
			{
				if (!tweens.Contains(t)) continue;
				if (!t.begun) { t.begun = true; t.from = t.get(); t.end = t.to(t.from); }
				float k = t.time <= 0 ? 1 : (float)Math.Min(1, (now - t.start) / t.time);
				t.set(t.from + (t.end - t.from) * k);
				if (k < 1) continue;
				if (t.loop) { t.start = now; t.set(t.from); }
				else { tweens.Remove(t); t.done?.Invoke(); }
			}
			tapped = false;
			foreach (var o in destroyQueue.ToList()) Remove(o);
			destroyQueue.Clear();
			if (pendingLevel >= 0) LoadScene(pendingLevel);
		}

		static void Remove(Object o)
		{
			if (o is GameObject go)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
				foreach (var g in Tree(go)) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			timers.RemoveAll(t => !Alive(t.owner));
			tweens.RemoveAll(t => !t.go);
		}

		/// <summary>Swaps scenes: the old scene's objects go, static fields stay.</summary>
		public static void LoadScene(int index)
		{
			pendingLevel = -1;
			foreach (var go in roots.ToList()) Remove(go);
			timers.Clear();
			tweens.Clear();
			Application.loadedLevel = index;
			Scenes.Build(index);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frame); i++) Frame();
		}

		/// <summary>Copies a whole tree with its components' field values; references inside the copy point into the copy.</summary>
		internal static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject CopyTree(GameObject src, Transform parent)
			{
				var go = new GameObject(parent == null ? src.name + "(Clone)" : src.name) { active = src.active, tag = src.tag };
				if (parent != null) go.transform.parent = parent;
				go.transform.localPosition = src.transform.localPosition;
				go.transform.localScale = src.transform.localScale;
				go.transform.localEulerAngles = src.transform.localEulerAngles;
				map[src] = go;
				map[src.transform] = go.transform;
				foreach (var c in src.components) map[c] = go.AddComponent(c.GetType());
				foreach (Transform child in src.transform) CopyTree(child.gameObject, go.transform);
				return go;
			}
			var copy = CopyTree(original, null);
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.Name != nameof(MonoBehaviour.started))
						{
							object v = f.GetValue(pair.Key);
							f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out var inCopy) ? inCopy : v);
						}
			return copy;
		}

		static GameObject Named(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

		/// <summary>A player's tap: the mouse button comes up this frame, and an enabled tk2dButton sends
		/// its message if its object has an enabled collider for the tap to hit.</summary>
		public static void Tap(string name)
		{
			var go = Named(name);
			var button = go.GetComponent<tk2dButton>();
			var collider = go.GetComponent<Collider>();
			tapped = true;
			if (button != null && button.enabled && collider != null && collider.enabled) button.targetObject.SendMessage(button.messageName);
			Frame();
		}

		public static void Send(string name, string message)
		{
			Named(name).SendMessage(message);
			Frame();
		}

		/// <summary>Two objects touch (enter) or part: each side's behaviours hear of the other's collider.</summary>
		public static void Touch(string a, string b, bool enter = true)
		{
			var ca = Named(a).GetComponent<Collider>();
			var cb = Named(b).GetComponent<Collider>();
			if (ca != null && cb != null)
				foreach (var (self, other) in new[] { (ca, cb), (cb, ca) })
					foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
						if (enter)
						{
							Call(mb, "OnTriggerEnter", other);
							Call(mb, "OnCollisionEnter", new Collision { collider = other });
						}
						else Call(mb, "OnTriggerExit", other);
			Frame();
		}

		/// <summary>The host moves a body: for that frame its velocity is the move's.</summary>
		public static void Move(string name, Vector3 to)
		{
			var go = Named(name);
			var body = go.GetComponent<Rigidbody>();
			if (body != null) body.velocity = (to - go.transform.position) * (1 / frame);
			go.transform.position = to;
			Frame();
			if (body) body.velocity = new Vector3();
		}
	}
}
