/*
 * Builds each scene's object tree when the engine loads it. Register maps scene names to builders
 * and also registers the prefabs. Every builder starts with Persistent and then adds the named
 * objects and components its scripts search for. Obj creates or reuses a path of named children,
 * so several calls can share intermediate objects. The two card builders add an AR camera, one
 * tracked target per card name and the shared UI, with LoadGameXml added last.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// The scenes the scripts load, each holding just the objects, names, components and Inspector
/// values its scripts look up.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// CardScene makes one tracked target per name here.
	/// </summary>
	public static readonly string[] StoryCards = { "card_tongzi", "card_lirong", "card_zuorong", "card_xingli", "card_jinmenli" };
	/// <summary>
	/// SingleCardScene makes one tracked target per name here.
	/// </summary>
	public static readonly string[] SingleCards = { "single_dashixiong", "single_ershixiong", "single_sanshidi", "single_sishidi", "single_tongzi", "single_xiaoshimei" };
	/// <summary>The ServerCheckVersionURL setting of the login scene's AndroidMessage.</summary>
	public static string ServerUrl;

	public static void Register()
	{
		EngineHost.RegisterScene("GameLogin", GameLogin);
		EngineHost.RegisterScene("Loading", Loading);
		// Main, SceneCard and Experience share one layout built by CardScene.
		foreach (string scene in new[] { "Main", "SceneCard", "Experience" }) EngineHost.RegisterScene(scene, CardScene);
		EngineHost.RegisterScene("SingleCard", SingleCardScene);
		Prefabs.Register();
	}

	/// <summary>
	/// Splits path on '/' and walks it from parent: a child that FindChild finds is reused, and the
	/// rest are created. Only the last object gets position. Example: Obj("Center/Help_2", help)
	/// after Obj("Center/Help_1", help) reuses the same Center. With no parent, the first segment
	/// is always a new root object.
	/// </summary>
	public static GameObject Obj(string path, Transform parent = null, Vector3 position = default)
	{
		GameObject go = null;
		foreach (string name in path.Split('/'))
		{
			Transform existing = parent == null ? null : parent.FindChild(name);
			go = existing != null ? existing.gameObject : new GameObject(name);
			if (existing == null && parent != null) go.transform.parent = parent;
			parent = go.transform;
		}
		go.transform.localPosition = position;
		return go;
	}

	static UILabel Label(Transform parent, string path) => Obj(path, parent).AddComponent<UILabel>();

	/// <summary>AndroidMessage and GameManager: every scene has them, and the first ones live on.</summary>
	static void Persistent()
	{
		// Reads ServerUrl at build time, so it has to be set before any scene loads.
		new GameObject("AndroidMessage").AddComponent<AndroidMessage>().ServerCheckVersionURL = ServerUrl;
		GameObject gm = new GameObject("GameManager");
		gm.AddComponent<GameManager>();
		gm.AddComponent<AnimatorManager>();
		AudioManager audio = gm.AddComponent<AudioManager>();
		// Each AudioSource sits on its own named child of GameManager.
		audio.andio_Speak = Obj("Speak", gm.transform).AddComponent<AudioSource>();
		audio.andio_backMusic = Obj("BackMusic", gm.transform).AddComponent<AudioSource>();
		audio.andio_qiaomen = Obj("Qiaomen", gm.transform).AddComponent<AudioSource>();
	}

	static void GameLogin()
	{
		Persistent();
		GameObject root = new GameObject("GameLoginUI");
		Transform panel = Obj("GameLoginPanel", root.transform).transform;
		Label(panel, "LoadingPanel/Label").text = "加载中...";
		Obj("ScanPanel/ScanButton", panel);
		Label(panel, "SuccessPanel/Center/DeviceNumberLabel");
		Label(panel, "FailPanel/Center/ErrorLabel");
		Obj("NetChenkPanel", panel);
		Obj("HomePage/topleft", panel);
		Obj("HelpPanel", panel);
		Label(panel, "ExperPanel/Center/ExperienceLabel");
		// GameLoginUI is added last, once the whole panel tree under it exists.
		root.AddComponent<GameLoginUI>();
	}

	static void Loading()
	{
		Persistent();
		new GameObject("Loading").AddComponent<Loading>();
		GameObject spinner = new GameObject("LoadingSprite");
		spinner.AddComponent<UISprite>().spriteName = "loading";
		spinner.AddComponent<LoadingSpriteControl>();
	}

	static GameObject ARCamera(Vector3 position)
	{
		// Tagged MainCamera, the tag Camera.main looks for.
		GameObject cam = new GameObject("ARCamera") { tag = "MainCamera" };
		cam.transform.position = position;
		cam.AddComponent<Camera>();
		cam.AddComponent<VuforiaBehaviour>();
		return cam;
	}

	static GameObject Target(string name)
	{
		GameObject target = new GameObject(name);
		target.AddComponent<TrackableBehaviour>();
		return target;
	}

	static void CardScene()
	{
		Persistent();
		// Of the two card builders, only this one adds FixProjectionMatrix to the AR camera.
		ARCamera(new Vector3(0, 0.56f, -13.6f)).AddComponent<FixProjectionMatrix>();
		new GameObject("GameInteraction").AddComponent<GameInteractionManager>();
		foreach (string card in StoryCards) Target(card).AddComponent<SceneCardTrackableEventHandler1>();
		UI();
		new GameObject("LoadGameXml").AddComponent<LoadGameXml>();
	}

	static void SingleCardScene()
	{
		Persistent();
		ARCamera(new Vector3(0, 0.56f, -13.6f));
		new GameObject("ScreenScale").AddComponent<ScreenScale>();
		foreach (string card in SingleCards) Target(card).AddComponent<SingleCardTrackableEventHandler>();
		UI();
		new GameObject("LoadGameXml").AddComponent<LoadGameXml>();
	}

	/// <summary>The card scenes' UI: GameUIManager's panels, and the help pages seen by the UI camera.</summary>
	static void UI()
	{
		GameObject uiCamera = new GameObject("UICamera");
		uiCamera.transform.position = new Vector3(0, 0, -1000);
		Camera cam = uiCamera.AddComponent<Camera>();
		uiCamera.AddComponent<UICamera>();

		GameObject ui = new GameObject("GameUIManager");
		Transform panels = Obj("AllPanels", ui.transform).transform;
		GameObject help = Obj("HelpPanel", panels);
		HelpPageController pages = help.AddComponent<HelpPageController>();
		pages.help_1 = Obj("Center/Help_1", help.transform);
		pages.help_2 = Obj("Center/Help_2", help.transform);
		pages.help_3 = Obj("Center/Help_3", help.transform);
		pages.Animal_Help = help;
		// ShiBaoSprite sits on the third help page, placed at screen point (540, 600).
		GameObject shibao = Obj("ShiBaoSprite", pages.help_3.transform);
		shibao.AddComponent<UISprite>();
		// Buttons need this UI camera, because their world position comes from its viewport.
		Button(shibao, cam, 540, 600);
		GameObject exit = Obj("exit", help.transform);
		exit.tag = "exit";
		Button(exit, cam, 980, 1820);
		// These panels start inactive, so GameObject.Find and Show skip them.
		Obj("ShiBaoPanel", panels).SetActive(false);
		Obj("InterducePanel", panels).SetActive(false);
		ui.AddComponent<GameUIManager>();
	}

	/// <summary>A collider that the UI camera sees at the given screen point.</summary>
	static void Button(GameObject button, Camera cam, float x, float y)
	{
		// Screen pixels become viewport fractions, placed 10 units in front of the camera.
		// Example: (540, 600) on the 1080 by 1920 screen set by Host.Start is viewport (0.5,
		// 0.3125).
		button.transform.position = cam.ViewportToWorldPoint(new Vector3(x / Screen.width, y / Screen.height, 10));
		button.AddComponent<Collider>().radius = 0.4f;
	}
}
