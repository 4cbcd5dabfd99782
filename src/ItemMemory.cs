/*
 * Single shared store, reached through GetMe, that holds a scene name plus lists of remembered
 * objects and target names.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemMemory
{
	public string imageTargetName; //场景名称

	public string imageName{
		get{
			// Returns the part after the first underscore, up to any second one: "scene_bird"
			// gives "bird", "a_b_c" gives "b", and a name with no underscore gives empty.
			if (imageTargetName.Contains("_"))
			{
				return imageTargetName.Split('_')[1];
			}
			else
			{
				return string.Empty;
			}
		}
	}

	public List<GameObject> memoryList;
	public List<string> targetNameList;

	private ItemMemory()
	{
		memoryList=new List<GameObject> ();
		targetNameList=new List<string> ();
	}
	private static ItemMemory _me =new ItemMemory();
	public static ItemMemory GetMe()
	{
		return _me;
	}
}
