// Stand-in for the Unity engine (UnityEngine), not the engine: only the types and members that the
// game's scripts, the host program in example/ and the tests call. Player, at the end, runs the
// frames; devices, the browser and the speaker are not here, so what they would do is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal virtual bool alive { get { return true; } }

		// A destroyed or missing object tests false, as the scripts expect.
		public static implicit operator bool(Object o)
		{
			return (object)o != null && o.alive;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			// Clones only GameObjects: any other Object gives null from the cast and Clone then
			// throws, while Unity's Instantiate copies components and assets too.
			return (T)(Object)(original as GameObject).Clone();
		}

		public static void Destroy(Object o)
		{
			Destroy(o, 0);
		}

		public static void Destroy(Object o, float t)
		{
			// A component given here is ignored, where Unity would remove it from its object. A
			// GameObject goes at the end of the first frame whose time reaches now plus t.
			var g = o as GameObject;
			if (g)
				g.destroyAt = Math.Min(g.destroyAt, Player.time + t);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Player.Objects.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			var result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal double destroyAt = double.MaxValue;
		internal bool destroyed;
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool live)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			if (live)
				Player.scene.Add(this);
		}

		internal override bool alive { get { return !destroyed; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only the flag changes; Unity would also call OnEnable or OnDisable on the scripts.
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			// On a live object, Awake runs at once even while the object is inactive, where Unity
			// defers it until activation. On a prefab, Awake runs only on its clones.
			if (Player.scene.Contains(this))
				Player.Call(c as MonoBehaviour, "Awake");
			return c;
		}

		// Calls the method on every script of the object; value, where given, is its one argument.
		public void SendMessage(string methodName, object value = null)
		{
			var received = false;
			foreach (var c in components.OfType<MonoBehaviour>().ToArray())
			{
				var m = Player.Method(c.GetType(), methodName);
				if (m == null)
					continue;
				received = true;
				var p = m.GetParameters();
				// The argument is converted to the parameter type, so a double 2 reaches an int
				// parameter as 2; Unity passes the value as it is.
				m.Invoke(c, p.Length == 0 ? null : new[] { Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture) });
			}
			if (!received)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return Player.Objects.FirstOrDefault(g => g.name == name);
		}

		// A live copy: fields that point at this object, its transform or its components point at the copy's.
		internal GameObject Clone()
		{
			var clone = new GameObject(name + "(Clone)");
			clone.activeSelf = activeSelf;
			clone.transform.position = transform.position;
			clone.transform.localScale = transform.localScale;
			// The clone keeps the original's parent, where Unity's Instantiate without a parent
			// places it at the root. Fields are copied shallowly, so arrays are shared with the
			// original and only direct references are remapped.
			clone.transform.parent = transform.parent;
			var map = new Dictionary<object, object> { { this, clone }, { transform, clone.transform } };
			foreach (var c in components.Skip(1))
			{
				var copy = (Component)c.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
				map[c] = copy;
			}
			foreach (var copy in clone.components.Skip(1))
				for (var t = copy.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(copy);
						object to;
						if (v != null && map.TryGetValue(v, out to))
							f.SetValue(copy, to);
					}
			foreach (var copy in clone.components.OfType<MonoBehaviour>())
			{
				copy.started = false;
				Player.Call(copy, "Awake");
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		internal override bool alive { get { return gameObject; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Player.StartCoroutine(this, routine);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Transform parent;
	}

	public class Camera : Component
	{
		public static Camera main
		{
			// Returns the first active object with a Camera, in creation order; Unity returns the
			// camera tagged MainCamera.
			get { return Player.Objects.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		// The screen point is the same x and y in the world; the ray looks along z.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, transform.position.z));
		}
	}

	public struct Ray
	{
		public Vector3 origin;

		public Ray(Vector3 origin)
		{
			this.origin = origin;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		// Hits the box of size times scale around an active object's position, the nearest first.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			var p = ray.origin;
			hit = new RaycastHit();
			hit.collider = Player.Objects.SelectMany(g => g.GetComponents<BoxCollider>()).Where(b =>
			{
				var c = b.transform.position;
				var s = b.transform.localScale;
				return c.z >= p.z && Math.Abs(c.x - p.x) <= b.size.x * s.x / 2 && Math.Abs(c.y - p.y) <= b.size.y * s.y / 2;
			}).OrderBy(b => b.transform.position.z - p.z).ThenBy(b => Math.Abs(b.transform.position.x - p.x) + Math.Abs(b.transform.position.y - p.y)).FirstOrDefault();
			return hit.collider != null;
		}
	}

	/// <summary>
	/// Frame moves the object by its velocity only, with no gravity and no collisions, unlike
	/// Unity's bodies, which fall by default.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public int sortingOrder;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		/// <summary>
		/// Stays true from Play until Pause, since no clip ever finishes here; in Unity it turns
		/// false when the clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine(gameObject.name + " plays \"" + (clip ? clip.name : "nothing") + "\"");
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 up { get { return new Vector2(0, 1); } }

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;

		// Nothing is drawn here, so the alpha is not kept.
		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f);
		}
	}

	public static class Mathf
	{
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// Integers leave the top out; reversed bounds give a value between them.
		public static int Range(int min, int max)
		{
			return min == max ? min : random.Next(Math.Min(min, max), Math.Max(min, max));
		}

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		Escape
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Holds for one frame what the host fed.
	public static class Input
	{
		internal static bool mouseDown;
		internal static KeyCode? key;

		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Vector3 mousePosition { get; internal set; }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown(KeyCode k)
		{
			return key == k;
		}
	}

	public static class PlayerPrefs
	{
		internal static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "balloon-game", "prefs");
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			var lines = Values.Select(kv => kv.Key + "=" + kv.Value).ToArray();
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, lines);
			Console.WriteLine("PlayerPrefs saved: " + string.Join(", ", lines));
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int targetFrameRate = 60;

		public static void LoadLevel(string name)
		{
			Player.nextLevel = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("quit");
			Player.quit = true;
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Console.WriteLine("vibrate");
		}
	}

	public static class QualitySettings
	{
		public static int maxQueuedFrames;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	// The player: holds the live scene, loads scenes through the host's builders and runs frames.
	public static class Player
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double at;
			public int after;
		}

		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static double time;
		internal static string nextLevel;
		static int frame;

		// Set by Application.Quit: the player has ended and runs no more frames.
		public static bool quit;

		// The live objects that are active.
		public static IEnumerable<GameObject> Objects
		{
			get { return scene.Where(g => g.activeInHierarchy).ToArray(); }
		}

		// An object outside the scene, as a prefab: no calls, no hits; its clones are live.
		public static GameObject Prefab(string name)
		{
			return new GameObject(name, false);
		}

		// A fresh engine: no scene, no routines, prefs read from file (none while it doesn't exist).
		public static void Reset(string prefsFile)
		{
			scene.Clear();
			routines.Clear();
			time = 0;
			frame = 0;
			nextLevel = null;
			quit = false;
			Time.timeScale = 1;
			Application.targetFrameRate = 60;
			Application.loadedLevelName = "";
			PlayerPrefs.file = prefsFile;
			PlayerPrefs.values = null;
		}

		public static void Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Console.WriteLine("there is no scene " + name);
				return;
			}
			foreach (var g in scene)
				g.destroyed = true;
			scene.Clear();
			routines.Clear();
			Application.loadedLevelName = name;
			build();
			Console.WriteLine("scene " + name + " loaded");
		}

		public static void Frame()
		{
			if (quit)
				return;
			frame++;
			// A fixed step of timeScale / targetFrameRate, 1/60 s by default, so 60 frames make
			// one second; Unity uses the measured frame time.
			Time.deltaTime = Time.timeScale / Application.targetFrameRate;
			time += Time.deltaTime;
			var scripts = Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
			foreach (var b in scripts.Where(b => !b.started))
				if (b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			// Update, then FixedUpdate, once each per frame; Unity runs FixedUpdate before Update
			// on its own fixed step, zero or more times a frame.
			foreach (var name in new[] { "Update", "FixedUpdate" })
				foreach (var b in scripts.Where(b => b.started))
					if (b.gameObject.activeInHierarchy)
						Call(b, name);
			foreach (var r in routines.ToArray())
				if (!r.owner)
					routines.Remove(r);
				else if (frame > r.after && time >= r.at - 1e-6)
					Step(r);
			foreach (var g in Objects)
			{
				var body = g.GetComponent<Rigidbody>();
				if (body != null)
					g.transform.position += body.velocity * Time.deltaTime;
				var body2 = g.GetComponent<Rigidbody2D>();
				if (body2 != null)
					g.transform.position += (Vector3)body2.velocity * Time.deltaTime;
			}
			foreach (var g in scene.Where(g => g.destroyAt <= time + 1e-6).ToArray())
			{
				g.destroyed = true;
				scene.Remove(g);
			}
			Input.mouseDown = false;
			Input.touches = new Touch[0];
			Input.key = null;
			if (nextLevel != null)
			{
				var level = nextLevel;
				nextLevel = null;
				Load(level);
				// The engine starts a new scene's scripts before any of it is seen.
				if (Application.loadedLevelName == level)
					Frame();
			}
		}

		// Runs frames for that many game seconds, at the target frame rate.
		public static void Wait(float seconds)
		{
			for (int n = (int)Math.Round(seconds * Application.targetFrameRate); n > 0; n--)
				Frame();
		}

		public static void Tap(float x, float y)
		{
			Input.mouseDown = true;
			Input.mousePosition = new Vector3(x, y, 0);
			Frame();
		}

		public static void Touch(float x, float y)
		{
			Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
			Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.key = key;
			Frame();
		}

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			var key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		internal static void Call(MonoBehaviour b, string name)
		{
			var m = b == null ? null : Method(b.GetType(), name);
			if (m != null && m.GetParameters().Length == 0)
				m.Invoke(b, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Step(new Routine { owner = owner, steps = steps });
		}

		// Runs the routine up to its next yield: WaitForSeconds resumes after that time, anything else next frame.
		static void Step(Routine r)
		{
			if (!r.steps.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			var wait = r.steps.Current as WaitForSeconds;
			r.at = time + (wait == null ? 0 : wait.seconds);
			r.after = frame;
			if (!routines.Contains(r))
				routines.Add(r);
		}
	}
}
