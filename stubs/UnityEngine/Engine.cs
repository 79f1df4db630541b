// Stand-in for the Unity player loop. This is the small host-facing part: scene builders are
// registered by name, the first scene is loaded, frames are stepped with a given dt, objects are
// clicked by name and keys held for a frame. Everything else in this folder stands in for
// UnityEngine members that the game's scripts call.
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
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public object wait;
			public float until;
			public int frame;
			public Coroutine handle = new Coroutine();
		}

		class PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public int frame;
		}

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<MonoBehaviour> unwoken = new List<MonoBehaviour>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		static string pendingLevel;
		static bool pendingAdditive;
		static AsyncOperation loading;
		static string loadingLevel;
		internal static int frame;
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static HashSet<KeyCode> queued = new HashSet<KeyCode>();

		/// <summary>Every line printed (Debug.Log, print, the plugin stand-ins), for the host and tests.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static Action<string> Output = Console.WriteLine;
		public static bool QuitRequested;

		// Settings: the PlayerPrefs file, the server that every WWW request goes to instead, and
		// whether the network is reachable. Environment variables give the defaults.
		public static string PrefsFile = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
		public static string WwwRedirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
		public static NetworkReachability Reachability = Environment.GetEnvironmentVariable("NETWORK_REACHABLE") == "0"
			? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		public static void Print(string line)
		{
			// Each line starts with the scaled game time to two places, padded to seven
			// characters, so a line logged at 1.5 s reads '   1.50' before the text; Unity's log
			// adds no such prefix.
			line = Time.time.ToString("0.00").PadLeft(7) + " " + line;
			Lines.Add(line);
			Output(line);
		}

		/// <summary>Drops every object and starts again at time 0 with the current settings.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear(); unwoken.Clear();
			pendingLevel = null; loading = null; frame = 0;
			held.Clear(); released.Clear(); queued.Clear();
			Lines.Clear(); QuitRequested = false;
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.realtimeSinceStartup = 0;
			Application.loadedLevelName = "";
			PlayerPrefs.Reload();
		}

		/// <summary>Loads the first scene: no OnLevelWasLoaded for it.</summary>
		public static void LoadFirstScene(string name)
		{
			Application.loadedLevelName = name;
			Build(name);
		}

		public static void HoldKeys(params KeyCode[] keys) { queued.UnionWith(keys); }

		/// <summary>One frame: Starts, Updates, coroutines, Invokes, animators, then destroys and loads.</summary>
		public static void Step(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			// A key counts as held only in the Step after HoldKeys queued it, and GetKeyUp is true
			// in the next Step that does not queue it again; Unity reads the real keyboard each
			// frame.
			released = new HashSet<KeyCode>(held.Except(queued));
			held = queued;
			queued = new HashSet<KeyCode>();
			RunStarts();
			// Only Update is sent each frame; Unity also sends FixedUpdate and LateUpdate, which
			// this loop never calls.
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.started && b.enabled)) Call(mb, "Update");
			RunRoutines();
			foreach (PendingInvoke inv in invokes.ToList())
			{
				if (inv.frame >= frame || Time.time < inv.at) continue;
				invokes.Remove(inv);
				if (Alive(inv.owner)) Call(inv.owner, inv.method);
			}
			// Progress climbs a fixed 0.05 a frame, so from 0 it reaches the 0.9 cap after 18
			// frames whatever the scene holds; Unity follows the real load, though it too holds at
			// 0.9 until allowSceneActivation is true.
			if (loading != null && loading.progress < 0.9f)
				loading.progress = Math.Min(0.9f, loading.progress + 0.05f);
			foreach (Animator anim in FindComponents(typeof(Animator)).Cast<Animator>().ToList())
				if (anim.enabled && !anim.pendingDestroy) anim.Advance(Time.deltaTime);
			EndOfFrame();
		}

		/// <summary>Clicks the active object of that name: a UI Toggle flips; an object with an enabled
		/// Collider2D gets OnMouseDown then OnMouseUp on its enabled behaviours.</summary>
		public static bool Click(string name)
		{
			RunStarts();
			GameObject go = GameObject.Find(name);
			if (go == null) return false;
			UI.Toggle toggle = go.GetComponent<UI.Toggle>();
			if (toggle != null)
			{
				toggle.isOn = !toggle.isOn;
				return true;
			}
			Collider2D col = go.GetComponent<Collider2D>();
			if (col == null || !col.enabled) return false;
			// Both messages go in one call with no frame between them, while Unity sends
			// OnMouseDown and OnMouseUp on the frames the button goes down and up; OnMouseDrag,
			// OnMouseUpAsButton and hover messages are never sent here.
			foreach (string message in new[] { "OnMouseDown", "OnMouseUp" })
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>().Where(b => b.enabled))
					Call(mb, message);
			return true;
		}

		internal static bool Alive(Component c) { return c != null && !c.pendingDestroy && !c.gameObject.pendingDestroy; }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToList().Where(o => !o.pendingDestroy && o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).Where(b => Alive(b) && b.gameObject.activeInHierarchy);
		}

		internal static IEnumerable<Component> FindComponents(Type type)
		{
			return objects.Where(o => !o.pendingDestroy && o.activeInHierarchy)
				.SelectMany(o => o.Live).Where(type.IsInstanceOfType);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.awoken && !b.started && b.enabled))
			{
				mb.started = true;
				Call(mb, "Start");
			}
		}

		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + ":" + name + ":" + parameters;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a message method if the behaviour has one; an IEnumerator result runs as a
		/// coroutine. An exception is logged and the frame goes on, as in Unity.</summary>
		internal static bool Call(MonoBehaviour mb, string name, bool hasArg = false, object arg = null)
		{
			MethodInfo m = hasArg ? Method(mb.GetType(), name, 1) : null;
			object[] args = null;
			if (m != null) args = new[] { arg };
			else m = Method(mb.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + mb.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace);
			}
			return true;
		}

		internal static void Send(GameObject go, string name, bool hasArg, object arg, SendMessageOptions options)
		{
			bool received = false;
			if (!go.pendingDestroy && go.activeInHierarchy)
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
					received |= Call(mb, name, hasArg, arg);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (building) unwoken.Add(mb);
			else if (c.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken || !Alive(mb)) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && Alive(mb)) Call(mb, "OnEnable");
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (GameObject g in Tree(go).ToList())
			{
				// Only the objects whose active state in the hierarchy follows go's.
				bool follows = true;
				for (GameObject t = g; t != go && follows; t = t.transform.parent.gameObject) follows = t.activeSelf;
				if (!follows) continue;
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive && !mb.awoken) { if (!building) Wake(mb); }
					else if (mb.awoken && mb.enabled) Call(mb, nowActive ? "OnEnable" : "OnDisable");
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null) foreach (GameObject g in Tree(go)) g.pendingDestroy = true;
			obj.pendingDestroy = true;
			destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c.destroyed) return;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken) { if (mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable"); Call(mb, "OnDestroy"); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.destroyed) return;
			List<GameObject> tree = Tree(go).ToList();
			foreach (GameObject g in tree)
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
				{
					if (mb.enabled && g.activeInHierarchy) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (GameObject g in tree)
			{
				g.destroyed = g.pendingDestroy = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
			routines.RemoveAll(r => !Alive(r.owner));
			invokes.RemoveAll(i => !Alive(i.owner));
			if (loading != null && loading.progress >= 0.9f && loading.allowSceneActivation)
			{
				AsyncOperation op = loading;
				loading = null;
				Load(loadingLevel, false);
				op.progress = 1;
				op.isDone = true;
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level, pendingAdditive);
			}
		}

		internal static void LoadLevel(string name, bool additive)
		{
			pendingLevel = name;
			pendingAdditive = additive;
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			loadingLevel = name;
			loading = new AsyncOperation();
			return loading;
		}

		static void Load(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList())
					DestroyNow(go);
				Application.loadedLevelName = name;
			}
			Build(name);
			// The level index passed is always 0 here, whereas Unity passes the loaded level's
			// index in the build settings.
			foreach (MonoBehaviour mb in Behaviours().ToList()) Call(mb, "OnLevelWasLoaded", true, 0);
		}

		static void Build(string name)
		{
			if (!builders.ContainsKey(name)) { Debug.LogError("Level '" + name + "' has no builder"); return; }
			building = true;
			try { builders[name](); }
			finally { building = false; }
			List<MonoBehaviour> woken = unwoken.ToList();
			unwoken.Clear();
			foreach (MonoBehaviour mb in woken)
				if (Alive(mb) && mb.gameObject.activeInHierarchy) Wake(mb);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		static void Advance(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine " + r.owner.GetType().Name + "\n" + e.StackTrace);
				more = false;
			}
			if (!more) { r.handle.done = true; routines.Remove(r); return; }
			r.wait = r.body.Current;
			r.frame = frame;
			WaitForSeconds w = r.wait as WaitForSeconds;
			if (w != null) r.until = Time.time + w.seconds;
		}

		static bool Ready(Routine r)
		{
			if (r.frame >= frame) return false;
			if (r.wait is WaitForSeconds) return Time.time >= r.until;
			if (r.wait is AsyncOperation) return ((AsyncOperation)r.wait).isDone;
			if (r.wait is WWW) return ((WWW)r.wait).isDone;
			if (r.wait is Coroutine) return ((Coroutine)r.wait).done;
			return true;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && Alive(r.owner) && Ready(r)) Advance(r);
		}

		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && r.name == name).ToList())
			{
				r.handle.done = true;
				routines.Remove(r);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new PendingInvoke { owner = owner, method = method, at = Time.time + delay, frame = frame });
		}
	}
}
