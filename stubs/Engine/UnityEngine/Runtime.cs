// Stand-in for Unity's runtime services (UnityEngine, UnityEngine.SceneManagement): scenes,
// Application, Resources, WWW, Input, Screen, SystemInfo, Debug and the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Calls that take time in Unity finish inside the call or wait for the host: web requests
	/// block until answered, scene loads are queued with the host, and Android calls are only
	/// printed and recorded.
	/// </summary>
	public static class SceneManager
	{
		/// <summary>Loads the scene at the start of the next frame.</summary>
		public static void LoadScene(string sceneName) => EngineHost.RequestScene(sceneName);

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { sceneName = sceneName, startTime = Time.time };
			EngineHost.AddLoad(op);
			return op;
		}
	}
}

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		internal float startTime;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

	public enum KeyCode { None, Mouse0 = 323, Mouse1, Mouse2 }

	public static class Application
	{
		/// <summary>Set by the host before any script runs.</summary>
		public static string persistentDataPath { get; set; }
		/// <summary>The installed app: its assets lie in dataPath/assets. Set by the host.</summary>
		public static string dataPath { get; set; }
		/// <summary>The stand-in is the phone.</summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static readonly List<string> OpenedURLs = new List<string>();

		public static void Quit()
		{
			EngineHost.Print("[app] quit");
			EngineHost.QuitRequested = true;
		}

		/// <summary>The phone's browser: the address is printed and recorded.</summary>
		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			EngineHost.Print("[browser] " + url);
		}

		public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class SystemInfo
	{
		/// <summary>Stable for this machine.</summary>
		public static string deviceUniqueIdentifier => Convert.ToHexString(
			System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
	}

	public static class Debug
	{
		public static void Log(object message) => EngineHost.Print(message?.ToString() ?? "Null");
	}

	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public static class Resources
	{
		/// <summary>
		/// Without a type the stub asks for a GameObject, so a texture or clip loaded this way
		/// comes back as a GameObject, while Unity returns whatever asset lies at the path.
		/// </summary>
		public static Object Load(string path) => Load(path, typeof(GameObject));

		/// <summary>A registered recipe's prefab, or a blank placeholder named after the path's last part: the missing art.</summary>
		public static Object Load(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(1, 1) { name = name };
			var prefab = new GameObject(name, true);
			EngineHost.prefabs.TryGetValue(path, out prefab.recipe);
			return prefab;
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
	}

	/// <summary>
	/// Reads file:// and jar:file://APK!/PATH addresses from disk and fetches http addresses on this
	/// machine (127.0.0.1, localhost). Any other host gets an error and nothing is sent.
	/// </summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url { get; }
		public string text { get; private set; } = "";
		public string data => text;
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("jar:file://"))
				{
					string[] parts = url.Substring("jar:file://".Length).Split('!');
					text = File.ReadAllText(Path.Combine(parts[0], parts[1].TrimStart('/')));
				}
				else if (url.StartsWith("file://")) text = File.ReadAllText(url.Substring("file://".Length));
				else Fetch(new Uri(url), form);
			}
			catch (Exception e) when (e is IOException || e is HttpRequestException || e is UriFormatException || e is System.Threading.Tasks.TaskCanceledException || e is UnauthorizedAccessException)
			{
				error = e.Message;
			}
			// isDone is already true when the constructor returns, unlike Unity's WWW, which
			// downloads in the background while a coroutine waits on it.
			isDone = true;
		}

		void Fetch(Uri uri, WWWForm form)
		{
			if (uri.Host != "127.0.0.1" && uri.Host != "localhost")
			{
				error = "Cannot resolve destination host: " + uri.Host + " (no network here; nothing was sent)";
				return;
			}
			HttpResponseMessage reply = form == null
				? client.GetAsync(uri).GetAwaiter().GetResult()
				: client.PostAsync(uri, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
			text = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
			if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
		}

		public void Dispose() { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Touches set by the host for each frame; the first touch also drives the mouse calls, as on a phone.</summary>
	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		static Vector3 lastPointer;
		/// <summary>How much one pixel of pointer movement counts in GetAxis.</summary>
		public static float AxisScale = 0.1f;

		internal static void Begin(Touch[] frameTouches)
		{
			touches = frameTouches ?? new Touch[0];
			if (touches.Length > 0) lastPointer = touches[0].position;
		}

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static Vector3 mousePosition => lastPointer;
		public static bool GetMouseButtonDown(int button) => button == 0 && touchCount > 0 && touches[0].phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => button == 0 && touchCount > 0 && touches[0].phase == TouchPhase.Ended;
		public static bool GetMouseButton(int button) => button == 0 && touchCount > 0 && touches[0].phase != TouchPhase.Ended;
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Mouse0 && GetMouseButtonDown(0);
		public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 && GetMouseButtonUp(0);

		public static float GetAxis(string axisName)
		{
			if (touchCount == 0) return 0;
			if (axisName == "Mouse X") return touches[0].deltaPosition.x * AxisScale;
			if (axisName == "Mouse Y") return touches[0].deltaPosition.y * AxisScale;
			return 0;
		}
	}

	/// <summary>The app's Android activity, reached through com.unity3d.player.UnityPlayer.currentActivity.</summary>
	public class AndroidJavaObject
	{
		/// <summary>The app's version, as the host sets it.</summary>
		public static string BundleVersion = "1.0.0";
		public static readonly List<string> Calls = new List<string>();

		public void Call(string methodName, params object[] args) => Record(methodName, args);

		public T Call<T>(string methodName, params object[] args)
		{
			Record(methodName, args);
			// Any method but GetbundleVersion answers null, and the cast then throws for a value
			// type T, where Unity returns what the Java method returns.
			object answer = methodName == "GetbundleVersion" ? BundleVersion : null;
			return (T)answer;
		}

		static void Record(string methodName, object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")";
			Calls.Add(call);
			EngineHost.Print("[android] " + call);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;
		static readonly AndroidJavaObject activity = new AndroidJavaObject();
		public AndroidJavaClass(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)activity;
			throw new InvalidOperationException("No static field " + className + "." + fieldName);
		}
	}
}
