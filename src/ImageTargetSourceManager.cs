/*
 * Loads the scene-configuration XML once into a list of ImageTargetSource entries and serves
 * lookups by image target name. The list stays empty until LoadFileToClass completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Mono.Xml;

public class ImageTargetSourceManager {

	public List<ImageTargetSource> ImageTargetSource_list;
	public string filePath="SceneConfing.xml";
	private ImageTargetSourceManager() {
		ImageTargetSource_list=new List<ImageTargetSource>();
	}

	private static ImageTargetSourceManager instance = new ImageTargetSourceManager ();

	/// <summary>
	/// Set only after a parse, so later LoadFileToClass calls skip the download.
	/// </summary>
	private bool isLoad;



	public static ImageTargetSourceManager GetMe() {
		return instance;
	}


	public IEnumerator LoadFileToClass() {
		if (!isLoad) {
			Debug.Log(GameAttribute.GetMe ().FilePath+filePath+"&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
			WWW www = new WWW(GameAttribute.GetMe ().FilePath+filePath);
			yield return www;
			if (www.isDone) {
				TextReader reader = new StringReader (www.text);
				SceneConfigHandler handler = new SceneConfigHandler ();
				SmallXmlParser parser = new SmallXmlParser ();
				parser.Parse (reader, handler);
				ImageTargetSource_list = handler.ImageTargetSource_list;	
				isLoad = true;
				Debug.Log ("ImageTargetSource_list.Count=" + ImageTargetSource_list.Count);
			}
		}
	}

	/// <summary>
	/// Returns the matching source's own TargetItem_List, or a new empty list when no source
	/// matches, so callers never get null.
	/// </summary>
	public List<TargetItem> GetTargetItemList(string imageTargetName) {
		List<TargetItem> ls=new List<TargetItem>();
		ImageTargetSource sou=GetImageTargetSource (imageTargetName);
		if (sou != null) {
			return sou.TargetItem_List;
		}
		return ls;
	}


	/// <summary>
	/// Returns the first entry whose ImageName equals the given name, or null.
	/// </summary>
	public ImageTargetSource GetImageTargetSource(string imageTargetName) {
		foreach(ImageTargetSource item in this.ImageTargetSource_list) {
			if (item.ImageName == imageTargetName) {
				return item;
			}
		}
		return null;
	}

}
