/*
 * Exercises the game's singletons and helper components by calling them directly instead of
 * through UI commands. Each test opens a Phone, which resets static state and starts the host. It
 * then calls methods on GameManager._Me, GameAttribute, PlayerData, AudioManager and the tool
 * classes, and advances time with phone.Do("wait ...") so coroutines and Update loops can run.
 * Tests that read Camera.main or the AR camera first enter the card scene through
 * CardSceneTests.InCardScene, because those objects exist only there. The last test feeds XML
 * strings straight to SmallXmlParser without any Phone.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Mono.Xml;
using UnityEngine;
using Xunit;

public class CallTests
{
	/// <summary>
	/// Coroutines need a MonoBehaviour to run on, so they are started on the GameManager singleton.
	/// Anything after a routine's first yield happens only as the host advances time, which is why
	/// every Run is followed by a wait before its effect is checked.
	/// </summary>
	static void Run(IEnumerator routine) => GameManager._Me.StartCoroutine(routine);

	[Fact]
	public void GameManagerMatchesCardPairsCountsScannedCardsAndRaisesAnimatorEvents()
	{
		using var phone = new Phone();
		GameManager gm = GameManager._Me;
		// The expected answer for each name pair is fixed here, and ershixiong with sishidi is the
		// pair that both checks must accept.
		Assert.True(gm.IsSecondCardFZcard("fztongzi", "ershixiong"));
		Assert.False(gm.IsSecondCardFZcard("tongzi", "sanshidi"));
		Assert.True(gm.IsTwoCardFZcard("sishidi", "wushimei"));
		Assert.False(gm.IsTwoCardFZcard("dashixiong", "sishidi"));
		Assert.True(gm.IsTwoCardFZcard("ershixiong", "sishidi") && gm.IsSecondCardFZcard("ershixiong", "sishidi"));

		// Two target names are queued. The count must still read 0 after 0.2 s and must equal both
		// queued names by 0.4 s.
		ItemMemory.GetMe().targetNameList.AddRange(new[] { "card_tongzi", "card_lirong" });
		Run(gm.CheckScanlCardCount());
		phone.Do("wait 0.2");
		Assert.Equal(0, gm.scanledCardCount);
		phone.Do("wait 0.2");
		Assert.Equal(2, gm.scanledCardCount);

		string heard = null;
		// SetAnimatorEvent must hand its argument to AnimatorEvent subscribers, and the lambda
		// captures it into heard.
		gm.AnimatorEvent += name => heard = name;
		gm.SetAnimatorEvent("tongzi");
		Assert.Equal("tongzi", heard);
	}

	[Fact]
	public void AnimatorStatesChangeOverTimeAndAudioPlaysAndStops()
	{
		using var phone = new Phone();
		var animator = new GameObject("a").AddComponent<Animator>();
		// With two arguments the state is not applied at once: it reads 0 right after the call and
		// 3 after 0.1 s.
		GameManager._Me.getAnimatorManager().SetAnimatorState(animator, 3);
		Assert.Equal(0, animator.GetInteger("state"));
		phone.Do("wait 0.1");
		Assert.Equal(3, animator.GetInteger("state"));
		// With four arguments the state goes to 2 first and falls back to 1 once the 1 s delay
		// passes. So it reads 2 at 0.5 s and 1 at 1.1 s.
		GameManager._Me.getAnimatorManager().SetAnimatorState(animator, 2, 1, 1f);
		phone.Do("wait 0.5");
		Assert.Equal(2, animator.GetInteger("state"));
		phone.Do("wait 0.6");
		Assert.Equal(1, animator.GetInteger("state"));

		AudioManager audio = GameManager._Me.getAudioManager();
		audio.PlaySpeak("tz-1", false);
		audio.PlayBackMusic("bz-1", true);
		audio.Playqiaomen("yx-qm", true);
		// The tuple checks in one assert that each play call put its clip on its own AudioSource,
		// and that the background source loops.
		Assert.Equal(("tz-1", "bz-1", true, "yx-qm"), (audio.andio_Speak.clip.name, audio.andio_backMusic.clip.name, audio.andio_backMusic.loop, audio.andio_qiaomen.clip.name));
		audio.StopqiaomenAudio();
		Assert.False(audio.andio_qiaomen.isPlaying);
		// StopAllAudio is checked only on the speech and background sources, since the knock
		// source was stopped one line earlier.
		audio.StopAllAudio();
		Assert.False(audio.andio_Speak.isPlaying || audio.andio_backMusic.isPlaying);
		audio.PlaySpeak("tz-2", false);
		audio.PlayBackMusic("bz-2", true);
		audio.StopSpeakAudio();
		audio.StopBackMusic();
		Assert.False(audio.andio_Speak.isPlaying || audio.andio_backMusic.isPlaying);
	}

	[Fact]
	public void LoadersGiveRecipesWherePrefabsHaveThemAndBlankPlaceholdersElsewhere()
	{
		using var phone = new Phone();
		GameAttribute loader = GameAttribute.GetMe();
		Transform parent = new GameObject("parent").transform;
		// Moving the parent to x=10 makes local and world positions differ, so each assert shows
		// which space a loader uses. LoadUIPrefab, LoadLocalPrefab and the TargetItem overload
		// keep p as the local position. LoadMainConfigPrefab and LoadPrefab must end with p as the
		// world position. The path overload of LoadImageTargetChildPrefab gives
		// parent.TransformPoint(p).
		parent.position = new Vector3(10, 0, 0);
		Vector3 p = new Vector3(1, 2, 3), r = new Vector3(0, 90, 0), s = new Vector3(2, 2, 2);

		GameObject ui = loader.LoadUIPrefab("TipPanel", p, parent);
		Assert.Equal(("TipPanel", p, parent), (ui.name, ui.transform.localPosition, ui.transform.parent));
		Assert.Equal("tz-1", loader.LoadClip("tz-1").name);
		Assert.Equal("bg", loader.LoadUITexture("bg").name);

		GameObject local = loader.LoadLocalPrefab("lirong", p, r, s, ResourcePath.SingleCardPath, parent);
		Assert.NotNull(local.transform.FindChild("sanshidi"));
		Assert.Equal((p, s), (local.transform.localPosition, local.transform.localScale));
		// The rotation is compared through eulerAngles with a tolerance, because 90° converted to
		// a quaternion and back need not be exact.
		Assert.Equal(90f, local.transform.localRotation.eulerAngles.y, 0.001f);
		Assert.Equal(p, loader.LoadMainConfigPrefab("rock", p, r, s, ResourcePath.MainScene, parent).transform.position);
		Assert.Equal(p, loader.LoadPrefab("tree", p, r, s, ResourcePath.EffictPath, parent).transform.position);

		// The path overload names the object after the last path segment, XSMSingle. The
		// TargetItem overload keeps the full prefabName, path included.
		GameObject model = loader.LoadImageTargetChildPrefab("Single/XSMSingle", p, r, s, parent);
		Assert.Equal("XSMSingle", model.name);
		Assert.NotNull(model.GetComponent<XSMSingleCard>());
		Assert.Equal(parent.TransformPoint(p), model.transform.position);
		var item = new TargetItem { prefabName = "Single/zuorong", position = p, scale = s };
		GameObject byItem = loader.LoadImageTargetChildPrefab(item, parent);
		Assert.Equal(("Single/zuorong", p), (byItem.name, byItem.transform.localPosition));
		Assert.NotNull(byItem.GetComponentInChildren<ErshixiongController>());
		// LoadImageTargetChildPrefabWhenLost must return an object even for a name that no prefab
		// has.
		Assert.NotNull(loader.LoadImageTargetChildPrefabWhenLost("anything", parent));
	}

	[Fact]
	public void PlayerDataEncryptsAndDecryptsAndFindsItsImageTargetSources()
	{
		using var phone = new Phone();
		PlayerData data = PlayerData.GetMe();
		// Encrypt must change the text, and Decrypt must restore it exactly, including the
		// non-ASCII characters and the hyphen.
		string secret = data.Encrypt("设备 0a7c-42");
		Assert.NotEqual("设备 0a7c-42", secret);
		Assert.Equal("设备 0a7c-42", data.Decrypt(secret));

		// The lookup by ImageName returns null until a matching entry is in
		// ImageTargetSource_list. After that it returns the very instance that was added.
		Assert.Null(data.GetImageTargetSource("card_tongzi"));
		var source = new ImageTargetSource { ImageName = "card_tongzi" };
		data.ImageTargetSource_list.Add(source);
		Assert.Same(source, data.GetImageTargetSource("card_tongzi"));
	}

	[Fact]
	public void ToolsMoveAndResizeStepByStepAndTouchHelpersFollowTheFinger()
	{
		using var phone = new Phone();
		var obj = new GameObject("box");
		// ObjectMove steps localPosition toward (0.25, 0, -0.25) by 0.1 per call. Two calls reach
		// (0.2, 0, -0.2), and the third stops at the target instead of overshooting to 0.3.
		for (int i = 0; i < 2; i++) ToolsScript.ObjectMove(obj, 0.25f, 0, -0.25f, 0.1f);
		Assert.Equal(new Vector3(0.2f, 0, -0.2f), obj.transform.localPosition);
		ToolsScript.ObjectMove(obj, 0.25f, 0, -0.25f, 0.1f);
		Assert.Equal(new Vector3(0.25f, 0, -0.25f), obj.transform.localPosition);

		var grow = new GameObject("grow");
		// The expected scale is 1.1 after 0.65 s and 1.2 after a further 3 s, where it stays.
		Run(ToolsScript.ObjectChangSize(0.5f, 1f, 0.1f, grow, 3f, 1.2f));
		phone.Do("wait 0.65");
		Assert.Equal(1.1f, grow.transform.localScale.x, 0.001f);
		phone.Do("wait 3");
		Assert.Equal(Vector3.one * 1.2f, grow.transform.localScale);

		// ObjectChangSize2 shrinks obj instead, starting from the 1.0 scale it kept through
		// ObjectMove. The expected scale is 0.9 after 0.65 s and 0.5 after 6 more seconds.
		Run(ToolsScript.ObjectChangSize2(0.5f, 1f, 0.1f, obj, 3f, 0.5f));
		phone.Do("wait 0.65");
		Assert.Equal(0.9f, obj.transform.localScale.x, 0.001f);
		phone.Do("wait 6");
		Assert.Equal(Vector3.one * 0.5f, obj.transform.localScale);

		// Each EngineHost.Frame supplies the touch for one frame. TouchIng stays true through
		// Began and Moved and turns false on Ended, and a frame with no touch clears all three
		// helpers.
		EngineHost.Frame(new Touch { phase = TouchPhase.Began });
		Assert.Equal((true, false, true), (DDTools.TouchBegin(), DDTools.TouchEnd(), DDTools.TouchIng()));
		EngineHost.Frame(new Touch { phase = TouchPhase.Moved });
		Assert.Equal((false, false, true), (DDTools.TouchBegin(), DDTools.TouchEnd(), DDTools.TouchIng()));
		EngineHost.Frame(new Touch { phase = TouchPhase.Ended });
		Assert.Equal((false, true, false), (DDTools.TouchBegin(), DDTools.TouchEnd(), DDTools.TouchIng()));
		EngineHost.Frame();
		Assert.Equal((false, false, false), (DDTools.TouchBegin(), DDTools.TouchEnd(), DDTools.TouchIng()));
	}

	[Fact]
	public void ViewportCameraFitsBetweenItsMarkersAndObjectsDestroyAndResetThemselves()
	{
		using var phone = CardSceneTests.InCardScene();
		var viewport = new GameObject("viewport");
		Camera cam = viewport.AddComponent<Camera>();
		UIViewport fit = viewport.AddComponent<UIViewport>();
		fit.fullSize = 2f;
		fit.topLeft = new GameObject("tl").transform;
		fit.bottomRight = new GameObject("br").transform;
		Camera main = Camera.main;
		// The markers sit at viewport points (0.25, 0.75) and (0.75, 0.5) of the main camera, so
		// the expected rect is x 0.25, y 0.5, width 0.5, height 0.25. The orthographic size of 0.5
		// is fullSize 2 times the height fraction 0.25.
		fit.topLeft.position = main.ViewportToWorldPoint(new Vector3(0.25f, 0.75f, 10));
		fit.bottomRight.position = main.ViewportToWorldPoint(new Vector3(0.75f, 0.5f, 10));
		phone.Do("wait 0.1");
		Assert.Equal(0.25f, cam.rect.x, 0.001f);
		Assert.Equal(0.5f, cam.rect.y, 0.001f);
		Assert.Equal(0.5f, cam.rect.width, 0.001f);
		Assert.Equal(0.25f, cam.rect.height, 0.001f);
		Assert.Equal(0.5f, cam.orthographicSize, 0.001f);

		var spark = new GameObject("spark");
		// A GameObject converts to false once destroyed. With time 0.5, the object must still
		// exist at 0.4 s and be gone by 0.6 s.
		spark.AddComponent<DestroyObj>().time = 0.5f;
		phone.Do("wait 0.4");
		Assert.True(spark);
		phone.Do("wait 0.2");
		Assert.False(spark);

		var placed = new GameObject("placed").AddComponent<SetPrefabPos>();
		placed.pos = new Vector3(1, 2, 3);
		placed.scale = Vector3.one * 2;
		// SetPrefabPos gets one wait to take its pos and scale. Then the transform is disturbed,
		// and ResetPos must put both values back.
		phone.Do("wait 0.1");
		placed.transform.localPosition = Vector3.zero;
		placed.transform.localScale = Vector3.one;
		placed.ResetPos();
		Assert.Equal((new Vector3(1, 2, 3), Vector3.one * 2), (placed.transform.localPosition, placed.transform.localScale));
	}

	[Fact]
	public void FanAndJuniorFlyTheirPathsLegAfterLeg()
	{
		using var phone = new Phone();
		var start = new GameObject("start").transform;
		start.position = new Vector3(5, 0, 5);
		var junior = new GameObject("junior").AddComponent<sishidiController>();
		// The junior must be at the start transform after the first frame. After 12 s the log must
		// hold at least four daodamudidi lines, and 0.3 s later both objects must still be moving,
		// with the fan also rotated.
		junior.sishidiStartPosTransform = start;
		var fan = new GameObject("fan").AddComponent<FanMove>();
		EngineHost.Frame();
		Assert.Equal(start.position, junior.transform.position);
		phone.Do("wait 12");
		Assert.True(EngineHost.Log.Count(line => line == "daodamudidi") >= 4);
		Vector3 a = junior.transform.position, b = fan.transform.position;
		phone.Do("wait 0.3");
		Assert.NotEqual(a, junior.transform.position);
		Assert.NotEqual(b, fan.transform.position);
		Assert.NotEqual(Vector3.zero, fan.transform.localRotation.eulerAngles);
	}

	[Fact]
	public void AndroidMessageAnswersForTheDeviceAndTheAppAndPassesCallsOn()
	{
		using var phone = CardSceneTests.InCardScene();
		AndroidMessage android = AndroidMessage._Me;
		// GetDeviceID reports SystemInfo.deviceUniqueIdentifier. ExitApp only records an exit call
		// to the Java side, and QuitRequested is set only by AndroidMessage_ExitApp.
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, android.GetDeviceID());
		Assert.Equal("1.0.0", android.GetbundleVersion());
		Assert.Equal("com.fenlavo.bradenex", android.GetbundleIdentifier());
		android.ExitApp();
		Assert.Contains("ExitApp(exit)", AndroidJavaObject.Calls);
		phone.Do("send AndroidMessage SetCameraPosition");
		Assert.Equal(new Vector3(0, 2, -10), GameObject.Find("ARCamera").transform.position);
		Assert.False(EngineHost.QuitRequested);
		android.AndroidMessage_ExitApp("exit");
		Assert.True(EngineHost.QuitRequested);

		// imageName is derived from imageTargetName. card_jinmenli gives jinmenli, and a name
		// without the underscore gives an empty string.
		ItemMemory.GetMe().imageTargetName = "card_jinmenli";
		Assert.Equal("jinmenli", ItemMemory.GetMe().imageName);
		ItemMemory.GetMe().imageTargetName = "cardjinmenli";
		Assert.Equal(string.Empty, ItemMemory.GetMe().imageName);
	}

	[Fact]
	public void HandlersReadTheServersRepliesAndMalformedInputStopsThem()
	{
		// Each handler copies element text into its fields as SmallXmlParser reports elements.
		// isScan reads True as false, and validateUrl, which has no element in the input, stays
		// null.
		var version = new GameVersionDataHandler();
		new SmallXmlParser().Parse(new StringReader("<app><version>2.0</version><downLoadApkUrl>u</downLoadApkUrl><isScan>True</isScan></app>"), version);
		Assert.Equal(("2.0", "u", false, null), (version.version, version.downloadApkUrl, version.isScan, version.validateUrl));

		var reply = new ReceivedImformationHandler();
		// The availableDeviceACount element fills avilibleDeviceCount as the string 4.
		// errorInformation has no element and stays null.
		new SmallXmlParser().Parse(new StringReader("<r><isSuccess>success</isSuccess><availableDeviceACount>4</availableDeviceACount></r>"), reply);
		Assert.Equal(("success", "4", null), (reply.isSuccess, reply.avilibleDeviceCount, reply.errorInformation));

		var player = new PlayerDataHandler();
		// The XML declaration is accepted, isActivation 1 reads as true, and timeStep true reads
		// as false.
		new SmallXmlParser().Parse(new StringReader("<?xml version=\"1.0\"?><p><isActivation>1</isActivation><timeStep>true</timeStep><Time>t</Time></p>"), player);
		Assert.Equal((true, false, "t"), (player.isActivation, player.timeStep, player.time));

		var nodes = new GameTaskNodeHandler();
		// The node element is never closed, so the parser throws at the mismatched end tag. The
		// handler must not have added anything to gameTaskNode_list by then.
		Assert.Throws<SmallXmlParserException>(() =>
			new SmallXmlParser().Parse(new StringReader("<GameTaskNode><node id=\"a\"><item id=\"0\"/></GameTaskNode>"), nodes));
		Assert.Empty(nodes.gameTaskNode_list);
	}
}
