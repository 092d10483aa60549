// Stand-in for the Unity engine (not Unity's code): the frame loop, life-cycle calls, coroutines,
// Instantiate and Destroy, scenes, contacts between colliders, and the small static services
// (Time, Input, PlayerPrefs, Random, Debug ...). Engine is the driver the host program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Frame advances time by exactly this much times timeScale, so deltaTime never
		/// varies, unlike Unity, where it follows the real time between frames.
		/// </summary>
		public const float FrameTime = 0.02f;
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static string pendingScene;
		static AsyncOperation pendingAsync;
		static float fixedTime;
		internal static int building, frame;
		public static string sceneName;

		/// <summary>Forgets every object, coroutine, scene and key press; PlayerPrefs start empty on the given file.</summary>
		public static void Reset(string prefsPath)
		{
			roots.Clear(); coroutines.Clear(); toDestroy.Clear(); scenes.Clear();
			pendingScene = null; pendingAsync = null; sceneName = null;
			building = 0; frame = 0; fixedTime = 0; Errors = 0;
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
			Input.Clear();
			GUI.clicked = null;
			Random.InitState(1);
			PlayerPrefs.Open(prefsPath, true);
		}

		/// <summary>Scenes in build order: a name and the code that builds its objects.</summary>
		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static string SceneAt(int index) { return scenes[index].Key; }

		internal static void AddRoot(GameObject go) { if (!go.isRoot) { go.isRoot = true; roots.Add(go); } }
		internal static void RemoveRoot(GameObject go) { if (go.isRoot) { go.isRoot = false; roots.Remove(go); } }
		public static List<GameObject> Roots() { return new List<GameObject>(roots); }

		/// <summary>Takes the object out of the scene: a prefab that only Instantiate copies.</summary>
		public static GameObject MakePrefab(GameObject go) { RemoveRoot(go); return go; }

		/// <summary>Objects made inside the build run no Awake or OnEnable until it ends, as a loading scene does.</summary>
		public static void Build(Action build)
		{
			building++;
			List<GameObject> before = Roots();
			try { build(); }
			finally { building--; }
			foreach (GameObject go in Roots())
				if (!before.Contains(go) && go.activeInHierarchy) ActiveChanged(go, true);
		}

		internal static List<GameObject> ActiveObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject go in roots) Collect(go.transform, all);
			return all;
		}
		static void Collect(Transform t, List<GameObject> all)
		{
			if (!t.gameObject.activeSelf || t.gameObject.destroyed) return;
			all.Add(t.gameObject);
			foreach (Transform c in t.children.ToArray()) Collect(c, all);
		}
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		// ---------------------------------------------------------------- calls by name
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static MethodInfo Method(Type t, string name, int args)
		{
			string key = t.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type s = t; s != null && m == null; s = s.BaseType)
					foreach (MethodInfo mi in s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls the named method if the component has it; an exception is printed, as the engine logs it, and play goes on.</summary>
		public static bool Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), name, args.Length);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
			}
			catch (TargetInvocationException e)
			{
				Errors++;
				Console.WriteLine("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}
		public static int Errors;

		internal static void Awaken(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (building > 0) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (active) Awaken(mb);
				else
				{
					if (mb.enabled) Call(mb, "OnDisable");
					coroutines.RemoveAll(r => r.owner == mb);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
		}

		// ---------------------------------------------------------------- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				bool more;
				try { more = c.stack.Peek().MoveNext(); }
				catch (Exception e)
				{
					Errors++;
					Console.WriteLine("Exception in coroutine of " + c.owner.GetType().Name + ": " + e);
					more = false;
					c.stack.Clear();
				}
				if (!more) { if (c.stack.Count > 0) c.stack.Pop(); continue; }
				object y = c.stack.Peek().Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				// Any other yielded value resumes on the next frame, so yielding a Coroutine or an
				// AsyncOperation does not wait for it to finish, as it does in Unity.
				c.resumeFrame = frame + 1;
				c.resumeTime = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
				return;
			}
			coroutines.Remove(c);
		}

		// ---------------------------------------------------------------- the frame
		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.awoken && mb.enabled && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }

			fixedTime += Time.deltaTime;
			while (fixedTime >= FrameTime)
			{
				fixedTime -= FrameTime;
				foreach (GameObject go in ActiveObjects())
				{
					Rigidbody rb = go.GetComponent<Rigidbody>();
					// Bodies only move by their velocity here, with no gravity and no collisions,
					// unlike Unity, whose Rigidbody falls under gravity by default; contacts come
					// only from Touch.
					if (rb != null && !rb.isKinematic) go.transform.position += rb.velocity * FrameTime;
				}
				foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb)) Call(mb, "FixedUpdate");
			}

			foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb)) Call(mb, "Update");
			foreach (GameObject go in ActiveObjects())
			{
				NavMeshAgent nav = go.GetComponent<NavMeshAgent>();
				if (nav != null) nav.Move(Time.deltaTime);
				Animator animator = go.GetComponent<Animator>();
				if (animator != null) animator.Advance(Time.deltaTime);
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && frame >= c.resumeFrame && Time.time >= c.resumeTime - 1e-5f) Step(c);
			// OnGUI runs once per frame here, while Unity calls it for each GUI event, often
			// several times a frame.
			foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb)) Call(mb, "OnGUI");
			GUI.clicked = null;
			Input.Clear();
			EndOfFrame();
			frame++;
		}

		static bool Runs(MonoBehaviour mb) { return mb.enabled && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy; }

		static void EndOfFrame()
		{
			foreach (Object o in toDestroy.ToArray()) Remove(o);
			toDestroy.Clear();
			if (pendingAsync != null && pendingScene == null)
			{
				pendingScene = pendingAsync.scene;
				return;
			}
			if (pendingScene == null) return;
			string name = pendingScene;
			AsyncOperation op = pendingAsync;
			pendingScene = null;
			pendingAsync = null;
			foreach (GameObject go in Roots()) if (!go.kept) Remove(go);
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) { Console.WriteLine("Scene '" + name + "' couldn't be loaded: it is not in the build."); return; }
			sceneName = name;
			Build(scenes[index].Value);
			if (op != null) op.isDone = true;
		}

		internal static void Load(string name, AsyncOperation op)
		{
			if (op == null) pendingScene = name;
			else pendingAsync = op;
		}

		// ---------------------------------------------------------------- Destroy and Instantiate
		internal static void Destroy(Object o)
		{
			if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		static void Remove(Object o)
		{
			if (o.destroyed) return;
			Component comp = o as Component;
			if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.enabled && mb.awoken && comp.gameObject.activeInHierarchy) Call(mb, "OnDisable");
				if (mb != null && mb.awoken) Call(mb, "OnDestroy");
				coroutines.RemoveAll(r => r.owner == comp);
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
				return;
			}
			GameObject go = (GameObject)o;
			if (go.activeInHierarchy) ActiveChanged(go, false);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			RemoveRoot(go);
			MarkDestroyed(go);
		}
		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) { if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy"); c.destroyed = true; coroutines.RemoveAll(r => r.owner == c); }
			foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			building++;
			GameObject clone;
			try
			{
				clone = CloneTree(src, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				clone.name = src.name + "(Clone)";
				clone.transform.position = position;
				clone.transform.rotation = rotation;
			}
			finally { building--; }
			if (clone.activeInHierarchy) ActiveChanged(clone, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			if (parent != null) go.transform.parent = parent;
			go.tag = src.tag;
			go.activeSelfField = src.activeSelfField;
			Transform s = src.transform, d = go.transform;
			d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
			if (s is RectTransform) ((RectTransform)d).sizeDelta = ((RectTransform)s).sizeDelta;
			map[src] = go;
			map[s] = d;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in s.children) CloneTree(child.gameObject, d, map);
			return go;
		}

		/// <summary>Public fields are copied as the engine serialises them; references into the copied hierarchy point at the copies.</summary>
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour) ((Behaviour)dst).enabledField = ((Behaviour)src).enabledField;
			// Only public fields are copied, while Unity also copies private fields marked
			// SerializeField.
			foreach (FieldInfo f in src.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}
		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				if (a.Rank == 1) for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v != null && v.GetType().IsClass && (v.GetType().Attributes & TypeAttributes.Serializable) != 0 && !(v is string) && !(v is Delegate))
			{
				object copy = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}

		// ---------------------------------------------------------------- contacts
		/// <summary>Colliders of the two objects touch: triggers get OnTriggerEnter, solid ones OnCollisionEnter, on each side.</summary>
		public static void Touch(GameObject a, GameObject b)
		{
			foreach (Component ca in a.components.ToArray())
				foreach (Component cb in b.components.ToArray())
				{
					Collider x = ca as Collider, y = cb as Collider;
					// Neither side needs a Rigidbody, unlike Unity, which sends these messages
					// only when at least one object has one; there are only Enter messages here,
					// never Stay or Exit.
					if (x == null || y == null || !x.enabled || !y.enabled || !a.activeInHierarchy || !b.activeInHierarchy) continue;
					if (x.isTrigger || y.isTrigger) { Send(x, "OnTriggerEnter", y); Send(y, "OnTriggerEnter", x); }
					else { Send(x, "OnCollisionEnter", new Collision(x, y)); Send(y, "OnCollisionEnter", new Collision(y, x)); }
				}
		}
		static void Send(Collider self, string message, object arg)
		{
			Rigidbody rb = self.attachedRigidbody;
			self.gameObject.SendMessage(message, arg);
			if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.SendMessage(message, arg);
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>The host presses a key for the next frame, or moves an axis for it.</summary>
		public static void Press(KeyCode key) { down.Add(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		internal static void Clear() { down.Clear(); axes.Clear(); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed, unlike Unity, which reports the real screen or window.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		/// <summary>
		/// Only prints the address instead of opening it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
		public static void LoadLevel(int index) { Engine.Load(Engine.SceneAt(index), null); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		/// <summary>
		/// Frees nothing and is done at once.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
		{
			// Only prints the path, and no movie plays.
			Console.WriteLine("Movie: " + path);
		}
	}

	public static class GUI
	{
		/// <summary>The label the host clicked; its button answers true in the next OnGUI pass.</summary>
		public static string clicked;
		/// <summary>
		/// The position is ignored and nothing is drawn; true comes only from the label the host
		/// set, not from a click.
		/// </summary>
		public static bool Button(Rect position, string text) { return text == clicked; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1, and again in Engine.Reset, so runs repeat, while Unity seeds randomly at
		/// start-up.
		/// </summary>
		static System.Random rng = new System.Random(1);
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// max is never returned, since NextDouble stays below 1, while Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	/// <summary>Integers kept in memory; Save writes them to a plain file, read back at the next run.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Holds only integers, unlike Unity's PlayerPrefs, which also store floats and strings.
		/// </summary>
		static Dictionary<string, int> values;
		static string file = "playerprefs.txt";

		internal static void Open(string path, bool read)
		{
			file = path;
			values = new Dictionary<string, int>();
			if (read && File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
				}
		}
		static Dictionary<string, int> Values { get { if (values == null) Open(file, true); return values; } }

		public static int GetInt(string key, int defaultValue = 0) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		/// <summary>
		/// Ignored here, so the scene still loads, while Unity holds activation until this is true.
		/// </summary>
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.Load(sceneName, null); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation { scene = sceneName };
			Engine.Load(sceneName, op);
			return op;
		}
	}
}

namespace UnityEngine.Advertisements { class Namespace { } }
namespace UnityEngine.SocialPlatforms { class Namespace { } }
