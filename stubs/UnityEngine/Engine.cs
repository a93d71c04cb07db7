// Stand-in for the Unity engine (UnityEngine): the player loop. A frame clock of 1/60 s drives
// Start, Update, Invoke, coroutines, LateUpdate and the end-of-frame Destroy and level load, in Unity's
// order; messages are found by reflection and reach private methods. Not Unity's API: the host and the
// tests drive it (Step, Run) and read its log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's player loop and lifecycle on a fixed frame clock that the host steps, not a
	/// running app. Components are woken, enabled and queued for Start through Added,
	/// ActivationChanged and EnabledChanged. Step then runs posted native callbacks, Update, the
	/// built-in components' Tick, due Invoke calls and coroutines, LateUpdate, due destroys and a
	/// pending level load. Messages are matched by name through a per-type cache of reflected
	/// methods.
	/// </summary>
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>
	/// No FixedUpdate runs here. Yielding this or WaitForEndOfFrame resumes the coroutine on the
	/// next frame, like yield null, not after the physics step or at the end of the same frame as
	/// in Unity.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>
	/// Unlike Unity, no operation tracks its own load: isDone is true for every instance whenever
	/// no level is pending.
	/// </summary>
	public class AsyncOperation : YieldInstruction { public bool isDone { get { return Engine.pendingLevel == null; } } }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int resumeFrame;
		internal double resumeTime;
		internal Coroutine child;
	}

	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public double time; }

		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<Component> deferred = new List<Component>();
		static readonly List<KeyValuePair<double, Action>> posted = new List<KeyValuePair<double, Action>>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static int deferDepth;
		internal static bool creatingAsset;
		internal static string pendingLevel;
		internal static int frame;
		internal static double time;

		/// <summary>Every line the stand-ins print; the tests read it.</summary>
		public static readonly List<string> Lines = new List<string>();
		/// <summary>Exceptions that reached the engine from the game's code, as Unity would log them.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool Echo = true;
		/// <summary>The scenes in build order: Application.LoadLevel(int) reads it.</summary>
		public static string[] SceneNames = new string[0];
		/// <summary>Builds the named scene; the host sets it.</summary>
		public static Action<string> SceneLoader;
		/// <summary>Set when the app quits (Application.Quit or the Android activity's exit).</summary>
		public static bool QuitRequested;
		public static string LoadedLevelName = "";

		static Engine() { IosNative.Install(); }

		/// <summary>Every object in the scene, active or not.</summary>
		public static GameObject[] Objects { get { return objects.FindAll(g => !g.destroyed).ToArray(); } }

		public static void Log(string line)
		{
			Lines.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		/// <summary>Back to an empty world at time 0 (for a test); PlayerPrefs and Random keep their state.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear(); invokes.Clear(); coroutines.Clear(); startQueue.Clear(); destroyQueue.Clear();
			deferred.Clear(); posted.Clear(); kept.Clear(); Lines.Clear(); Errors.Clear();
			deferDepth = 0; pendingLevel = null; frame = 0; time = 0; QuitRequested = false; LoadedLevelName = "";
			Input.Reset();
		}

		/// <summary>Runs a callback at the start of the next frame, as a message from the native side arrives.</summary>
		public static void Post(Action action) { PostAfter(0, action); }
		/// <summary>Runs a callback at the start of the first frame after the given seconds.</summary>
		public static void PostAfter(float seconds, Action action) { posted.Add(new KeyValuePair<double, Action>(time + seconds, action)); }

		/// <summary>Awake and OnEnable of components added between Begin and End wait until End, as a scene loads.</summary>
		public static void BeginDefer() { deferDepth++; }
		public static void EndDefer()
		{
			if (--deferDepth > 0) return;
			Component[] list = deferred.ToArray();
			deferred.Clear();
			foreach (Component c in list)
				if (!c.destroyed && c.gameObject.activeInHierarchy && !c.awoken) Wake(c);
		}

		public static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		/// <summary>One frame of 1/60 s.</summary>
		public static void Step()
		{
			frame++;
			time = frame * (double)FrameTime;
			foreach (KeyValuePair<double, Action> p in posted.ToArray())
			{
				if (p.Key > time + 1e-6) continue;
				posted.Remove(p);
				Guard(p.Value);
			}
			RunStarts();
			foreach (Component c in Live(true))
				if (((MonoBehaviour)c).started) Call((MonoBehaviour)c, "Update", null, false, true);
			foreach (Component c in Live(false)) Guard(c.Tick);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.time > time + 1e-6) continue;
				invokes.Remove(inv);
				if (!Object.IsNull(inv.owner)) Call(inv.owner, inv.method, null, false, false);
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) { coroutines.Remove(co); continue; }
				if (Object.IsNull(co.owner) || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (co.child != null ? co.child.done : frame >= co.resumeFrame && time + 1e-6 >= co.resumeTime) Resume(co);
			}
			RunStarts();
			foreach (Component c in Live(true))
				if (((MonoBehaviour)c).started) Call((MonoBehaviour)c, "LateUpdate", null, false, true);
			foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
			{
				if (d.Value > time + 1e-6) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && !kept.Contains(go)) DestroyNow(go);
				invokes.RemoveAll(i => Object.IsNull(i.owner));
				pendingLevel = null;
				LoadedLevelName = level;
				Log("level load " + level);
				if (SceneLoader != null) SceneLoader(level);
			}
			Input.EndFrame();
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n && !QuitRequested; i++) Step();
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				MonoBehaviour[] list = startQueue.ToArray();
				startQueue.Clear();
				foreach (MonoBehaviour mb in list)
				{
					if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
					mb.started = true;
					Call(mb, "Start", null, false, true);
				}
			}
		}

		/// <summary>The enabled components of the active objects: the scripts, or else the engine's own (audio, animation).</summary>
		static List<Component> Live(bool scripts)
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (c is MonoBehaviour == scripts && !c.destroyed && (b == null || b.enabled)) list.Add(c);
				}
			}
			return list;
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Report(e); }
		}

		static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Errors.Add(e);
			Log("exception " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
		}
		static string FirstFrame(Exception e)
		{
			string s = e.StackTrace ?? "";
			int i = s.IndexOf('\n');
			return (i > 0 ? s.Substring(0, i) : s).Trim();
		}

		// ---- lifecycle ----

		internal static void Added(Component c)
		{
			if (deferDepth > 0) { deferred.Add(c); return; }
			if (c.gameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			c.awoken = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			Call(mb, "Awake", null, false, true);
			if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			Call(mb, "OnEnable", null, false, true);
			if (!mb.started) startQueue.Add(mb);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed) continue;
				MonoBehaviour mb = c as MonoBehaviour;
				if (active)
				{
					if (!c.awoken) { if (deferDepth > 0) { if (!deferred.Contains(c)) deferred.Add(c); } else Wake(c); }
					else if (mb != null && mb.enabled) Enable(mb);
				}
				else if (mb != null && mb.awoken)
				{
					if (mb.enabled) Call(mb, "OnDisable", null, false, true);
					StopCoroutines(co => co.owner == mb);
				}
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.m_active) ActivationChanged(child.gameObject, active);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) Enable(mb);
			else Call(mb, "OnDisable", null, false, true);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				bool active = go.activeInHierarchy;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				DestroyTree(go, active);
				return;
			}
			Component c = obj as Component;
			// Destroying a Transform is ignored silently here, where Unity logs an error.
			if (c is Transform) return;
			if (c != null)
			{
				Finish(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyTree(GameObject go, bool active)
		{
			foreach (Transform child in go.transform) DestroyTree(child.gameObject, active && child.gameObject.m_active);
			foreach (Component c in go.components.ToArray()) Finish(c, active);
			go.destroyed = true;
			objects.Remove(go);
			kept.Remove(go);
		}

		static void Finish(Component c, bool active)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				if (active && mb.enabled) Call(mb, "OnDisable", null, false, true);
				Call(mb, "OnDestroy", null, false, true);
			}
			c.destroyed = true;
			if (mb != null) StopCoroutines(co => co.owner == mb);
		}

		internal static void KeepOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null) kept.Add(go.transform.root.gameObject);
		}

		// ---- messages ----

		/// <summary>
		/// Calls the named method on a behaviour as Unity sends a message: private methods and those of base
		/// classes included, the most derived first. A method returning IEnumerator starts as a coroutine.
		/// </summary>
		internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg, bool quiet)
		{
			MethodInfo m = Find(mb.GetType(), name, arg, hasArg);
			if (m == null)
			{
				if (!quiet) Log("no method " + mb.GetType().Name + "." + name);
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { arg };
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator && quiet) StartCoroutine(mb, (IEnumerator)r, name);
				return r;
			}
			catch (Exception e) { Report(e); return null; }
		}

		static MethodInfo Find(Type type, string name, object arg, bool hasArg)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) list.Add(m);
					if (list.Count > 0) break;
				}
				found = list.ToArray();
				methods[key] = found;
			}
			MethodInfo none = null, any = null;
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { none = none ?? m; continue; }
				Type pt = ps[0].ParameterType;
				if (arg == null ? !pt.IsValueType : pt.IsInstanceOfType(arg)) any = any ?? m;
			}
			return hasArg ? any ?? none : none ?? any;
		}

		/// <summary>SendMessage: every behaviour of the object that has the method gets the call.</summary>
		internal static bool Send(GameObject go, string name, object arg, bool hasArg)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || Find(mb.GetType(), name, arg, hasArg) == null) continue;
				any = true;
				Call(mb, name, arg, hasArg, true);
			}
			return any;
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float t)
		{
			invokes.Add(new Invocation { owner = mb, method = name, time = time + Math.Max(t, 0) });
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
			// Unity logs an error for a coroutine started on an inactive object. Here the
			// coroutine is returned already done, with no message.
			if (!owner.gameObject.activeInHierarchy) { co.done = true; return co; }
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			co.child = null;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more || co.done) { co.done = true; coroutines.Remove(co); return; }
			object y = co.routine.Current;
			co.resumeFrame = frame + 1;
			co.resumeTime = 0;
			if (y is WaitForSeconds) { co.resumeTime = time + ((WaitForSeconds)y).seconds; co.resumeFrame = 0; }
			else if (y is Coroutine) co.child = (Coroutine)y;
			else if (y is IEnumerator) co.child = StartCoroutine(co.owner, (IEnumerator)y, null);
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (which(co)) { co.done = true; coroutines.Remove(co); }
		}
	}
}
