/*
 * Shared helper, reached through GetMe, that instantiates prefabs and loads clips and textures
 * from Resources by joining a folder prefix to a name, then places new objects under a parent. The
 * prefab loaders differ in which transform values they set. Some apply a local position and others
 * a world position, and the TargetItem overload reads the name and transform from the item. The
 * class also holds the isLostTarget flag and an assets URL.
 */
using UnityEngine;
using PathologicalGames;

public class GameAttribute
{
	public bool isLostTarget=true;
	
	private GameAttribute()
	{
	}
	/// <summary>
	/// Created once when the class is first used; the private constructor keeps it the only
	/// instance.
	/// </summary>
	private static GameAttribute gameAttribute =new GameAttribute();
	public static GameAttribute GetMe()
	{
		return gameAttribute;
	}
	public string FilePath
	{
		get
		{
			// On Android, dataPath is the package path, so this yields a jar URL pointing into the
			// package's assets folder.
			string path="jar:file://"+Application.dataPath+"!/assets/";
			return path;
		}
	}

	public GameObject LoadUIPrefab(string name,Vector3 pos,Transform parent)
	{
		// Loads from the UI folder, so name "Menu" loads "UI/Menu". A missing resource makes
		// Instantiate fail.
		GameObject go = GameObject.Instantiate(Resources.Load(ResourcePath.UI+name)as GameObject);
		// The parent is set first so the scale, position and rotation below are relative to it.
		go.transform.parent= parent;
		go.transform.name = name;
		go.transform.localScale = new Vector3(1,1,1);
		go.transform.localPosition = pos;
		go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		return go;

	}

	public AudioClip LoadClip(string audio_name)
	{
		// Returns null when Music/ plus audio_name holds no AudioClip.
		AudioClip clip=Resources.Load(ResourcePath.music+audio_name,typeof(AudioClip))as AudioClip;	
		return clip;
	}
	
	public Texture LoadUITexture(string name)
	{
		Texture tex = Resources.Load(ResourcePath.UI+name,typeof(Texture))as Texture;		
		return tex;
	}

	public GameObject LoadLocalPrefab(string name,Vector3 pos,Vector3 roat,Vector3 scale,string resourcepath,Transform parect=null)
	{		
		GameObject go = Object.Instantiate(Resources.Load(resourcepath+name)) as GameObject;
		PrefabPool pool = new PrefabPool(go.transform);

		// Values are set after parenting and as local values, so pos, roat and scale are relative
		// to parect; with no parent they act as world values.
		go.transform.parent=parect;
		go.name=name;
		go.transform.localPosition=pos;
		go.transform.localRotation=Quaternion.Euler(roat);
		go.transform.localScale=scale;
		return go;
	}

	public GameObject LoadMainConfigPrefab(string name,Vector3 pos,Vector3 roat,Vector3 scale,string resourcepath,Transform parect=null)
	{		
		GameObject go = Object.Instantiate(Resources.Load(resourcepath+name)) as GameObject;
		
		go.transform.parent=parect;
		go.name=name;
		// Unlike LoadLocalPrefab, pos is applied as a world position, so the object lands at pos
		// whatever the parent's placement; rotation and scale stay local.
		go.transform.position=pos;
		go.transform.localRotation=Quaternion.Euler(roat);
		go.transform.localScale=scale;
		return go;
	}
	

	
	public GameObject LoadPrefab(string name,Vector3 pos,Vector3 roat,Vector3 scale,string resourcepath,Transform parect=null)
	{		
		GameObject go = Object.Instantiate(Resources.Load(resourcepath+name)) as GameObject;
		PrefabPool pool = new PrefabPool(go.transform);
		
		go.transform.parent=parect;
		go.name=name;
		// Same placement as LoadMainConfigPrefab: world position, with local rotation and scale.
		go.transform.position=pos;
		go.transform.localRotation=Quaternion.Euler(roat);
		go.transform.localScale=scale;
		return go;
	}
	
	public GameObject LoadImageTargetChildPrefab(string name, Vector3 pos,Vector3 roat,Vector3 scale,Transform parent=null)
	{
		// Here name is the whole Resources path and is not joined to a folder prefix.
		GameObject go = Object.Instantiate(Resources.Load(name)) as GameObject;
		PrefabPool pool = new PrefabPool(go.transform);
		
		
		go.transform.parent=parent;
		// Keeps only the segment after the first slash, so "Birds/Eagle" names the object "Eagle".
		// The name must contain a slash or the indexing fails.
		go.name=name.Split('/')[1];
		go.transform.localPosition=pos;
		go.transform.localRotation=Quaternion.Euler(roat);
		go.transform.localScale=scale;
		
		
		return go;
	}


	public GameObject LoadImageTargetChildPrefabWhenLost(string name, Transform parent=null)
	{
		GameObject go = new GameObject();
		
		return go;
	}
	
	public GameObject LoadImageTargetChildPrefab(TargetItem item,Transform parent=null)
	{
		Debug.Log("item.prefabName="+item.prefabName);
		
		// Unlike the string overload, this object keeps the full prefabName, including any folder
		// part.
		GameObject go = Object.Instantiate(Resources.Load(item.prefabName)) as GameObject;
		
		
		go.transform.parent=parent;
		go.name=item.prefabName;
		go.transform.localPosition=item.position;
		go.transform.localRotation=Quaternion.Euler(item. roatation);
		go.transform.localScale=item.scale;
		
		
		return go;
	}
}
