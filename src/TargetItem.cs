/*
 * Prefab name and local transform for one target item; scale defaults to zero, not one.
 */
using UnityEngine;

public class TargetItem{
	public string prefabName;
	public Vector3 position=new Vector3(0,0,0);
	public Vector3 roatation=new Vector3(0,0,0);
	public Vector3 scale=new Vector3(0,0,0);
	public bool isHide=false;
}
