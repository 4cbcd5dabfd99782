// Stand-in for Unity's player loop (UnityEngine): the frame loop, coroutines, scene loading and
// deferred Destroy, plus the hooks a host program uses to drive and watch the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool done, atEndOfFrame;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class EngineHost
	{
		enum Phase { Between, Running, EndOfFrame }

		/// <summary>The simulated length of one frame.</summary>
		public static float FrameTime = 1f / 30f;
		/// <summary>How long an asynchronous scene load takes before it reaches 0.9.</summary>
		public static float SceneLoadSeconds = 1f;
		public static int FrameCount { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static string ActiveScene { get; private set; }
		/// <summary>Every Debug.Log message and stand-in report, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Exceptions thrown by scripts; Unity logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool Echo = true;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;
		static Phase phase;

		/// <summary>Clears every object, scene, recipe, input and stand-in state: a fresh start of the app.</summary>
		public static void Reset(int seed = 1)
		{
			roots.Clear(); destroyQueue.Clear(); coroutines.Clear(); loads.Clear(); scenes.Clear(); prefabs.Clear();
			Log.Clear(); Errors.Clear();
			pendingScene = null; ActiveScene = null; QuitRequested = false; FrameCount = 0; phase = Phase.Between;
			Time.time = 0; Time.deltaTime = 0;
			Random.rng = new System.Random(seed);
			Input.touches = new Touch[0];
			Application.OpenedURLs.Clear();
			AndroidJavaObject.Calls.Clear();
			EasyCodeScanner.Launches = 0;
			iTween.tweens.Clear();
			Vuforia.CameraDevice.Instance = new Vuforia.CameraDevice();
			Vuforia.VuforiaBehaviour.Instance = null;
		}

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		/// <summary>A recipe that builds a fresh copy of the prefab at a Resources path.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> recipe) => prefabs[path] = recipe;

		/// <summary>Loads a scene at once, as the app's first scene.</summary>
		public static void LoadScene(string name) => LoadSceneNow(name);

		internal static void RequestScene(string name) => pendingScene = name;
		internal static void AddLoad(AsyncOperation op) => loads.Add(op);

		static void LoadSceneNow(string name)
		{
			foreach (GameObject go in roots.Where(g => !g.keepOnLoad).ToList()) DestroyNow(go);
			// An unknown scene name throws here, and the old scene's objects are already gone by
			// then; Unity's SceneManager logs an error and loads nothing.
			if (!scenes.TryGetValue(name, out Action build)) throw new InvalidOperationException("No scene named " + name);
			ActiveScene = name;
			Print("[scene] " + name);
			build();
		}

		/// <summary>Runs frames until the simulated time has passed or the app quits.</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds - FrameTime / 2;
			while (Time.time < end && !QuitRequested) Frame();
		}

		/// <summary>Runs one frame with the given touches on the screen.</summary>
		public static void Frame(params Touch[] touches)
		{
			Input.Begin(touches);
			FrameCount++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			phase = Phase.Running;
			if (pendingScene != null)
			{
				string s = pendingScene;
				pendingScene = null;
				LoadSceneNow(s);
			}
			StartNewBehaviours();
			// The frame loop only ever calls Awake, Start, Update and LateUpdate by name;
			// FixedUpdate, OnEnable, OnDisable and OnGUI, which Unity calls, never run here.
			foreach (var b in LiveBehaviours()) Call(b, "Update");
			ResumeCoroutines(false);
			foreach (var agent in ActiveObjects().SelectMany(g => g.components.OfType<NavMeshAgent>()).ToList()) agent.Step(Time.deltaTime);
			iTween.Step(Time.deltaTime);
			foreach (var b in LiveBehaviours()) Call(b, "LateUpdate");
			phase = Phase.EndOfFrame;
			ResumeCoroutines(true);
			foreach (var d in destroyQueue.Where(d => d.at <= Time.time + 1e-4f).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.obj);
			}
			foreach (var op in loads.ToList()) StepLoad(op);
			phase = Phase.Between;
		}

		static void StepLoad(AsyncOperation op)
		{
			op.progress = Math.Min(0.9f, (Time.time - op.startTime) / SceneLoadSeconds * 0.9f);
			if (op.progress >= 0.9f && op.allowSceneActivation)
			{
				loads.Remove(op);
				LoadSceneNow(op.sceneName);
				op.progress = 1;
				op.isDone = true;
			}
		}

		static void StartNewBehaviours()
		{
			// Awake waits for the next Frame here, whereas Unity calls it during Instantiate or
			// AddComponent on an active object.
			for (int pass = 0; pass < 10; pass++)
			{
				var all = Behaviours();
				var fresh = all.Where(b => !b.awoken).ToList();
				foreach (var b in fresh)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				var toStart = all.Where(b => b.Alive && b.enabled && !b.started && b.gameObject.activeInHierarchy).ToList();
				foreach (var b in toStart)
				{
					if (!b.gameObject.activeInHierarchy) continue;
					b.started = true;
					if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
				}
				if (fresh.Count == 0 && toStart.Count == 0) return;
			}
		}

		static List<MonoBehaviour> Behaviours() => ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		static List<MonoBehaviour> LiveBehaviours() => Behaviours().Where(b => b.enabled && b.started).ToList();

		/// <summary>Every active object of the scene, parents before children.</summary>
		public static IEnumerable<GameObject> ActiveObjects() =>
			roots.ToList().SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject).ToList();

		static object Call(MonoBehaviour b, string name)
		{
			if (!b.Alive) return null;
			MethodInfo m = FindMethod(b.GetType(), name);
			return m == null || m.GetParameters().Length > 0 ? null : Invoke(b, m, null);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Print(string text)
		{
			Log.Add(text);
			if (Echo) Console.WriteLine(text);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			object w = c.routine.Current;
			c.waitFor = w;
			c.atEndOfFrame = w is WaitForEndOfFrame;
			c.resumeFrame = c.atEndOfFrame && phase == Phase.Running ? FrameCount : FrameCount + 1;
			if (w is WaitForSeconds s) c.resumeAt = Time.time + s.seconds;
		}

		static bool Ready(Coroutine c)
		{
			if (FrameCount < c.resumeFrame) return false;
			switch (c.waitFor)
			{
				case WaitForSeconds _: return Time.time >= c.resumeAt - 1e-4f;
				case Coroutine inner: return inner.done;
				case WWW www: return www.isDone;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || c.atEndOfFrame != endOfFrame) continue;
				if (c.owner.gameObject != null && !c.owner.gameObject.activeInHierarchy) { StopCoroutine(c); continue; }
				if (Ready(c)) Advance(c);
			}
		}

		static void StopCoroutine(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void StopInactiveCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner.gameObject != null && !c.owner.gameObject.activeInHierarchy) StopCoroutine(c);
		}

		/// <summary>
		/// No OnDestroy message is sent to the destroyed behaviours, unlike Unity.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				roots.Remove(go);
				go.destroyed = true;
				StopInactiveCoroutines();
			}
			else
			{
				obj.destroyed = true;
				if (obj is Component c && c.gameObject != null) c.gameObject.components.Remove(c);
				coroutines.RemoveAll(x => x.owner == (object)obj);
			}
		}
	}
}
