/*
 * Builds, on request, the object trees for the prefabs the game loads by Resources path. Register
 * maps each "Single/" path to a builder, and each builder creates fresh objects, attaches the
 * game's controller scripts and fills the fields those scripts read. Model adds a Renderer to an
 * object made through Scenes.Obj, Point makes a bare marker at ground height, and Agent adds a
 * NavMeshAgent with a speed. The six single-card prefabs share one generic builder that differs
 * only in name and script type.
 */
using UnityEngine;

/// <summary>
/// Recipes for the prefabs that SceneConfing.xml names (Resources path "Single/" + prefabName): the
/// components, children and Inspector values their scripts use. Models are blank: a Renderer only.
/// </summary>
public static class Prefabs
{
	public static void Register()
	{
		// Seven paths get their own builder functions; the six below share Single.
		EngineHost.RegisterPrefab("Single/tongzi", Tongzi);
		EngineHost.RegisterPrefab("Single/lirong", Lirong);
		EngineHost.RegisterPrefab("Single/zuorong", Zuorong);
		EngineHost.RegisterPrefab("Single/xingli", Xingli);
		EngineHost.RegisterPrefab("Single/Scene_jinmenli", SceneJinmenli);
		EngineHost.RegisterPrefab("Single/jinmenli_xsm", JinmenliXiaoshimei);
		EngineHost.RegisterPrefab("Single/jinmenli_dsx", JinmenliDashixiong);
		Single<DSXSingleCard>("DSXSingle");
		Single<ESXSingleCard>("ESXSingle");
		Single<SanSDSingleCard>("SanSDSingle");
		Single<SiSDSingleCard>("SiSDSingle");
		Single<TongZiSingleCard>("TongZiSingle");
		Single<XSMSingleCard>("XSMSingle");
	}

	static GameObject Model(string name, Transform parent, Vector3 position)
	{
		GameObject go = Scenes.Obj(name, parent, position);
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// A marker at y = 0 with the given x and z, relative to its parent.
	/// </summary>
	static Transform Point(string name, Transform parent, float x, float z) => Scenes.Obj(name, parent, new Vector3(x, 0, z)).transform;

	/// <summary>
	/// Returns the agent so a caller can change it further, as Xingli does when it disables
	/// sishidi's agent.
	/// </summary>
	static NavMeshAgent Agent(GameObject go, float speed)
	{
		NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
		agent.speed = speed;
		return agent;
	}

	/// <summary>The boy, hidden until the fan stops, and the fan flying its random path.</summary>
	static GameObject Tongzi()
	{
		GameObject root = new GameObject("tongzi");
		GameObject boy = Scenes.Obj("boy", root.transform);
		boy.AddComponent<Animator>();
		TongziController controller = boy.AddComponent<TongziController>();
		controller.tongzi = Model("body", boy.transform, Vector3.zero);
		// The fan hangs from the root, one unit up, not from the boy, so the boy's transform does
		// not carry it; FanMove is added to it.
		controller.shangzi = Model("shanzi", root.transform, new Vector3(0, 1, 0));
		controller.shangzi.AddComponent<FanMove>();
		return root;
	}

	/// <summary>The spots beside the card a character jumps between; the fifth is the middle.</summary>
	static Transform[] Spots(Transform root, int count)
	{
		// Five fixed spots: four corners at x ±2, z ±1, then the centre; count must be at most
		// five. Example: count 4 gives movePos1 (-2,0,1), movePos2 (2,0,1), movePos3 (-2,0,-1) and
		// movePos4 (2,0,-1).
		float[] x = { -2, 2, -2, 2, 0 }, z = { 1, 1, -1, -1, 0 };
		var spots = new Transform[count];
		for (int i = 0; i < count; i++) spots[i] = Point("movePos" + (i + 1), root, x[i], z[i]);
		return spots;
	}

	static GameObject Character(string root, string name)
	{
		// The model sits at the origin of a new root named after the prefab. Callers return that
		// root, so their spots are siblings of the model.
		GameObject character = Model(name, new GameObject(root).transform, Vector3.zero);
		character.AddComponent<Animator>();
		return character;
	}

	static GameObject Lirong()
	{
		GameObject sanshidi = Character("lirong", "sanshidi");
		SanshidiContoller controller = sanshidi.AddComponent<SanshidiContoller>();
		// This controller takes four spots; Zuorong's takes all five, including the centre.
		Transform[] p = Spots(sanshidi.transform.parent, 4);
		controller.movePos1Transfrom = p[0];
		controller.movePos2Transfrom = p[1];
		controller.movePos3Transfrom = p[2];
		controller.movePos4Transfrom = p[3];
		return sanshidi.transform.parent.gameObject;
	}

	static GameObject Zuorong()
	{
		GameObject ershixiong = Character("zuorong", "ershixiong");
		ErshixiongController controller = ershixiong.AddComponent<ErshixiongController>();
		Transform[] p = Spots(ershixiong.transform.parent, 5);
		controller.movePos1Transfrom = p[0];
		controller.movePos2Transfrom = p[1];
		controller.movePos3Transfrom = p[2];
		controller.movePos4Transfrom = p[3];
		controller.movePos5Transfrom = p[4];
		return ershixiong.transform.parent.gameObject;
	}

	/// <summary>The junior wanders; the three seniors wait hidden at their doors, each with the spot it walks to.</summary>
	static GameObject Xingli()
	{
		GameObject root = new GameObject("xingli");
		// sishidi stands 2.5 units forward with an agent of speed 0.6 that starts disabled. Its
		// Animator sits on a child model, not on sishidi itself.
		GameObject sishidi = Scenes.Obj("sishidi", root.transform, new Vector3(0, 0, 2.5f));
		Model("sishidi_model", sishidi.transform, Vector3.zero).AddComponent<Animator>();
		Agent(sishidi, 0.6f).enabled = false;
		sishidi.AddComponent<SishidiXingliController>();
		GameObject model;
		// Each senior's controller gets its model as self. The out argument is filled inside
		// Senior before the assignment reads it, because C# evaluates the call on the left first.
		Senior<xiaoshimeiXingliController>("xiaoshimei", root.transform, new Vector3(-4, 0, 0), new Vector3(1.8f, 0, 0), out model).self = model;
		Senior<dashixiongXingliController>("dashixiong", root.transform, new Vector3(4, 0, 0), new Vector3(-1.8f, 0, 0), out model).self = model;
		Senior<sanshidiXingliController>("sanshidi", root.transform, new Vector3(0, 0, -4), new Vector3(0, 0, 1.8f), out model).self = model;
		return root;
	}

	/// <summary>
	/// A holder at position carries the agent (speed 0.9) and the controller T. It has a
	/// movetoPosition child offset by walk and an animated model child, which is returned through
	/// model.
	/// </summary>
	static T Senior<T>(string name, Transform root, Vector3 position, Vector3 walk, out GameObject model) where T : XingliJinChangCharactorController
	{
		GameObject senior = Scenes.Obj(name, root, position);
		// The offset is local to the holder. With the root at the origin, the senior at x -4 gets
		// its target at world x -2.2, 1.8 units toward the centre.
		Scenes.Obj("movetoPosition", senior.transform, walk);
		model = Model(name + "_model", senior.transform, Vector3.zero);
		model.AddComponent<Animator>();
		Agent(senior, 0.9f);
		return senior.AddComponent<T>();
	}

	static GameObject SceneJinmenli()
	{
		GameObject root = new GameObject("Scene_jinmenli");
		Model("walls", root.transform, new Vector3(0, 0, 2));
		// The door shares the walls' position. DoorRotate turns this child's local rotation and
		// then deactivates it.
		root.AddComponent<DoorRotate>().door = Model("door", root.transform, new Vector3(0, 0, 2)).transform;
		return root;
	}

	/// <summary>The girl walking up to the door, and the three spots she waits on.</summary>
	static GameObject JinmenliXiaoshimei()
	{
		GameObject root = new GameObject("jinmenli_xsm");
		// The girl starts at (-3,0,-2). Her three spots are children of the root, so they stay put
		// while she moves.
		GameObject girl = Model("xiaoshimei", root.transform, new Vector3(-3, 0, -2));
		girl.AddComponent<Animator>();
		Agent(girl, 1f);
		XiaoshimeiJinMenLiController controller = girl.AddComponent<XiaoshimeiJinMenLiController>();
		controller.movePos1Transform = Point("movePos1", root.transform, 0, 1);
		controller.movePos2Transform = Point("movePos2", root.transform, -0.8f, 0.5f);
		controller.movePos3Transform = Point("movePos3", root.transform, 0.8f, 0.5f);
		return root;
	}

	/// <summary>The elder behind the door, the spot outside it, and where he runs off to.</summary>
	static GameObject JinmenliDashixiong()
	{
		GameObject root = new GameObject("jinmenli_dsx");
		GameObject elder = Model("dashixiong", root.transform, new Vector3(0, 0, 3));
		elder.AddComponent<Animator>();
		Agent(elder, 1f);
		DashixiongController controller = elder.AddComponent<DashixiongController>();
		// This spot is a child of the elder, one unit up and 0.3 behind, so it moves with him. The
		// other two belong to the root and stay fixed.
		controller.xsmAtdsxBackPos = Scenes.Obj("xsmAtdsxBackPos", elder.transform, new Vector3(0, 1, -0.3f)).transform;
		controller.outDoorPosTransform = Point("outDoorPos", root.transform, 0, 1.5f);
		controller.runAwayPosTransform = Point("runAwayPos", root.transform, 0, 6);
		return root;
	}

	/// <summary>A single card's model: its script, an Animator and a collider tagged "singlecard".</summary>
	static void Single<T>(string name) where T : SingleCard
	{
		EngineHost.RegisterPrefab("Single/" + name, () =>
		{
			// Each load makes a parentless model named after the card, tagged singlecard, with a
			// collider of radius 1.
			GameObject model = Model(name, null, Vector3.zero);
			model.tag = "singlecard";
			model.AddComponent<Animator>();
			model.AddComponent<Collider>().radius = 1f;
			model.AddComponent<T>();
			return model;
		});
	}
}
