/*
 * Drives the game from a console. Main reads flag pairs and starts the update server. It then
 * calls Start to set up the app's environment and load the login scene, and feeds each input line
 * to Execute until input ends or the engine asks to quit. Execute turns words into engine actions:
 * SendMessage calls, tracking changes on card targets, touch frames built by Gesture and Pinch,
 * timed runs and server toggles. Show returns the active object tree with the state worth
 * checking, including screen points that can be typed back into tap. Main, Start and the server
 * command all use Port.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Vuforia;

/// <summary>
/// The example host: does Unity's part for the game in the stand-ins, starts the update server
/// stand-in, loads "GameLogin" and then runs one typed command a line.
/// </summary>
public static class Host
{
	/// <summary>
	/// Default listening port. The --port flag and Start overwrite it, and the `server up` command
	/// reads it.
	/// </summary>
	public static int Port = 8642;

	public static int Main(string[] args)
	{
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "bradenex");
		string apk = null, version = "1.0.0";
		// Flags come in name/value pairs. An unknown name is skipped along with its value, and a
		// trailing name with no value is ignored. A --port value that is not an integer makes
		// int.Parse throw before anything starts.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--apk") apk = args[i + 1];
			else if (args[i] == "--port") Port = int.Parse(args[i + 1]);
			else if (args[i] == "--app-version") version = args[i + 1];
		}
		// The server is running before Start plays the login scene's first frames, and Start hands
		// its URL on to Scenes.
		UpdateServer.Start(Port);
		// Without --apk, the app folder is searched for upward from the working and program
		// folders.
		Start(apk ?? FindApk(), data, Port, version);
		string line;
		// Each line is echoed with a "> " prefix before its output, so the transcript interleaves
		// commands and answers.
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.Write(Execute(line));
		}
		UpdateServer.Stop();
		return 0;
	}

	/// <summary>The folder that holds assets/: the installed app.</summary>
	public static string FindApk()
	{
		// Walks up from the working folder, then from the program folder. The first folder holding
		// assets/SceneConfing.xml wins, so a nearer one shadows any above it.
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (File.Exists(Path.Combine(dir.FullName, "assets", "SceneConfing.xml"))) return dir.FullName;
		throw new DirectoryNotFoundException("No assets/SceneConfing.xml above " + Directory.GetCurrentDirectory());
	}

	/// <summary>Sets up the phone and the app as Unity would, loads "GameLogin" and runs its first frames.</summary>
	public static void Start(string apkPath, string persistentPath, int port, string appVersion)
	{
		EngineHost.Reset();
		Port = port;
		Directory.CreateDirectory(persistentPath);
		Application.persistentDataPath = persistentPath;
		Application.dataPath = apkPath;
		// This portrait size sets Pinch's centre at (540, 960) and feeds the viewport maths in
		// Scenes.Button.
		Screen.width = 1080;
		Screen.height = 1920;
		AndroidJavaObject.BundleVersion = appVersion;
		// Must be set before any scene is built, because each scene's AndroidMessage copies
		// ServerUrl when Scenes.Persistent runs.
		Scenes.ServerUrl = UpdateServer.BaseUrl(port);
		// Registers the scene and prefab builders before LoadScene asks for GameLogin.
		Scenes.Register();
		EngineHost.LoadScene("GameLogin");
		// Plays half a second of frames before the first typed command is read.
		EngineHost.Run(0.5f);
	}

	/// <summary>Runs one typed command; `show` answers with what the screen shows.</summary>
	public static string Execute(string line)
	{
		// Empty entries are dropped, so a run of spaces counts as one separator. Lines that are
		// empty or start with # give no output.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return "";
		// A missing word raises IndexOutOfRangeException, a bad number FormatException, and an
		// unknown object name ArgumentException from Find. These three become a one-line error;
		// any other exception passes out.
		try
		{
			switch (w[0])
			{
				case "send":
					// Words after the third are joined with single spaces into the message
					// argument; with only three words the argument is null. Example: `send Login
					// SetQRCode abc def` passes "abc def".
					Find(w[1]).SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
					EngineHost.Frame();
					return "";
				case "found":
				case "lost":
					// found sets TRACKED and lost sets NO_POSE, which reaches every handler
					// registered on that target. One frame then lets the scene react.
					Find(w[1]).GetComponent<TrackableBehaviour>().SetStatus(w[0] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NO_POSE);
					EngineHost.Frame();
					return "";
				case "tap":
					// A tap is a gesture with no moves: a Began frame and an Ended frame at the
					// same point.
					Gesture(Point(w, 1), Point(w, 1), 0);
					return "";
				case "swipe":
				case "drag":
					// Both take x1 y1 x2 y2 and move in eight steps.
					Gesture(Point(w, 1), Point(w, 3), 8);
					return "";
				case "pinch":
					Pinch(int.Parse(w[1]));
					return "";
				case "wait":
					// Invariant culture, so a decimal point parses the same under any machine
					// locale.
					EngineHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
					return "";
				case "server":
					// Any word other than down starts the server again on the current Port.
					if (w[1] == "down") UpdateServer.Stop();
					else UpdateServer.Start(Port);
					return "";
				case "show":
					return Show();
			}
			return "unknown command: " + w[0] + "\n";
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			return "cannot do `" + line + "`: " + e.Message + "\n";
		}
	}

	/// <summary>
	/// Only active objects are found by name. A miss becomes an ArgumentException, which Execute
	/// reports as an error line.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

	static Vector2 Point(string[] w, int i) =>
		new Vector2(float.Parse(w[i], CultureInfo.InvariantCulture), float.Parse(w[i + 1], CultureInfo.InvariantCulture));

	/// <summary>
	/// deltaPosition is the move since the previous frame, so a touch given the same point twice
	/// has zero delta.
	/// </summary>
	static Touch Finger(int id, Vector2 at, Vector2 from, TouchPhase phase) =>
		new Touch { fingerId = id, position = at, deltaPosition = at - from, phase = phase };

	/// <summary>One finger: down at `from`, moving in `moves` frames, up at `to`.</summary>
	static void Gesture(Vector2 from, Vector2 to, int moves)
	{
		EngineHost.Frame(Finger(0, from, from, TouchPhase.Began));
		Vector2 last = from;
		for (int i = 1; i <= moves; i++)
		{
			// Evenly spaced points ending exactly on `to`. Example: from (100,200) to (500,200)
			// with 8 moves steps 50 pixels, from (150,200) to (500,200).
			Vector2 p = from + (to - from) * ((float)i / moves);
			EngineHost.Frame(Finger(0, p, last, TouchPhase.Moved));
			last = p;
		}
		EngineHost.Frame(Finger(0, to, last, TouchPhase.Ended));
	}

	/// <summary>Two fingers about the screen's centre, moving apart (steps above 0) or together, 20 pixels a frame.</summary>
	static void Pinch(int steps)
	{
		// d moves each finger 10 pixels outward for positive steps and inward for negative ones. A
		// step count of 0 gives only a Began frame and an Ended frame.
		Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f), d = new Vector2(10, 0) * Math.Sign(steps);
		// A pinch inward starts wider so that it ends at a 300-pixel half gap. Steps -3 starts
		// half at 330 and passes 320 and 310 to reach 300; steps 3 goes from 300 to 330.
		Vector2 half = new Vector2(300 + (steps < 0 ? 10 * -steps : 0), 0);
		EngineHost.Frame(Finger(0, c - half, c - half, TouchPhase.Began), Finger(1, c + half, c + half, TouchPhase.Began));
		for (int i = 0; i < Math.Abs(steps); i++)
		{
			// a and b keep the previous positions, so each Moved touch carries its own delta.
			Vector2 a = c - half, b = c + half;
			half = half + d;
			EngineHost.Frame(Finger(0, c - half, a, TouchPhase.Moved), Finger(1, c + half, b, TouchPhase.Moved));
		}
		EngineHost.Frame(Finger(0, c - half, c - half, TouchPhase.Ended), Finger(1, c + half, c + half, TouchPhase.Ended));
	}

	/// <summary>What the screen would show: the active objects with their labels, sprites, positions, animator values and clips.</summary>
	public static string Show()
	{
		var s = new StringBuilder("scene " + EngineHost.ActiveScene + ", " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + " s\n");
		foreach (GameObject go in EngineHost.ActiveObjects())
		{
			int depth = 0;
			// Depth is the number of ancestors; each level indents by two spaces.
			for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
			s.Append(new string(' ', depth * 2)).Append(go.name);
			// Position is printed when non-zero or when the object has a Renderer, so a model at
			// the origin still shows one.
			if (go.transform.position != Vector3.zero || go.GetComponent<Renderer>() != null) s.Append(" at " + go.transform.position);
			if (go.transform.localRotation.eulerAngles != Vector3.zero) s.Append(" turned " + go.transform.localRotation.eulerAngles);
			// Only the x scale is printed, with two decimals.
			if (go.transform.localScale != Vector3.one) s.Append(" scale " + go.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture));
			if (go.GetComponent<Renderer>() is Renderer r && !r.enabled) s.Append(" (not drawn)");
			if (go.GetComponent<UILabel>() is UILabel label) s.Append(" label \"" + label.text + "\"");
			if (go.GetComponent<UISprite>() is UISprite sprite) s.Append(" sprite \"" + sprite.spriteName + "\"");
			if (go.GetComponent<Animator>() is Animator ani)
				s.Append(" state " + ani.GetInteger("state") + (ani.Triggers.Count > 0 ? " triggers " + string.Join(",", ani.Triggers) : ""));
			if (go.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying) s.Append(" playing " + audio.clip.name + (audio.loop ? " (loop)" : ""));
			if (go.GetComponent<Collider>() is Collider col && col.enabled)
			{
				// Objects under a GameUIManager root are projected with the UI camera, others with
				// the main camera. The rounded result is a screen point that `tap` accepts as
				// typed.
				Camera cam = go.transform.root.GetComponent<GameUIManager>() != null ? UICamera.mainCamera : Camera.main;
				Vector3 p = cam.WorldToScreenPoint(go.transform.position);
				s.Append(" tap " + p.x.ToString("F0", CultureInfo.InvariantCulture) + " " + p.y.ToString("F0", CultureInfo.InvariantCulture));
			}
			// Prints the matrix that the camera start-up assigns to the AR camera.
			if (go.name == "ARCamera") s.Append(" projection " + go.GetComponent<Camera>().projectionMatrix);
			s.Append('\n');
		}
		return s.ToString();
	}
}
