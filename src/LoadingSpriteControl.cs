/*
 * Spins a loading sprite in steps. Update turns it 20 degrees about the z axis whenever more than
 * 0.2 s have passed since the last step, so it takes at most five steps a second.
 */
using UnityEngine;

public class LoadingSpriteControl : MonoBehaviour
{
	void Start ()
	{
		rad = deg * Mathf.Deg2Rad;
		startTime =Time.time;
	}

	void Update ()
	{
		RotateLoading();
	}
	
	private void RotateLoading()
	{
		if (Time.time - startTime  > 0.2f)
		{
			transform.RotateAround(Vector3.forward, rad);
			startTime = Time.time;
		}
	}
	
	private float startTime ;
	private  float rad;
	private   float deg=20;//角度
}
