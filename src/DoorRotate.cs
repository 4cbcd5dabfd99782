using UnityEngine;
using System.Collections;

/// <summary>
/// The jinmenli door: swings open over openTime seconds, then is gone.
/// </summary>
public class DoorRotate : MonoBehaviour {
	public Transform door;
	public float openAngle=90;
	public float openTime=1.6f;

	public void ActiveDoorRotateAni()
	{
		StartCoroutine(RotateDoor());
	}

	IEnumerator RotateDoor()
	{
		float time=0;
		while(time<openTime)
		{
			time+=Time.deltaTime;
			door.localRotation=Quaternion.Euler(0,openAngle*Mathf.Min(time/openTime,1),0);
			yield return null;
		}
		door.gameObject.SetActive(false);
	}
}
