/*
 * Applies inspector-set local position, Euler rotation and scale to its object in Start. ResetPos
 * reapplies the same values later, undoing any movement since. The defaults leave the object at
 * the origin, unrotated, at scale one.
 */
using UnityEngine;

public class SetPrefabPos : MonoBehaviour
{
	public lookVector3 lookFor;
	public Vector3 pos=Vector3.zero;
	public Vector3 roat=Vector3.zero;
	public Vector3 scale=Vector3.one;
	
	void Start()
	{
		this.gameObject.transform.localPosition=pos;
		this.gameObject.transform.localRotation=Quaternion.Euler(roat);
		this.gameObject.transform.localScale=scale;
	}
	
	#region Update is called once per frame
	
	void Update () {
		
	}
	#endregion
	
	public void ResetPos()
	{
		this.gameObject.transform.localPosition=pos;
		this.gameObject.transform.localRotation=Quaternion.Euler(roat);
		this.gameObject.transform.localScale=scale;
	}
}
