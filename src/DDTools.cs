/*
 * Polls Unity input for the left mouse button or the first touch, giving begin, end and held
 * checks that work with a mouse or a touch screen. Mouse state is checked first, and only touch
 * index 0 is examined.
 */
using UnityEngine;

public class DDTools
{
	public static bool TouchBegin()
	{
		if(Input.GetMouseButtonDown(0))
		{
			return true;
		}
		if( Input.touchCount > 0)
		{     
			if(Input.GetTouch(0).phase == TouchPhase.Began) 
			{
				return true;
			}
		}		
		return false;
	}

	public static bool TouchEnd()
	{
		if(Input.GetMouseButtonUp(0))
		{
			return true;
		}
		if( Input.touchCount > 0)
		{     
			if(Input.GetTouch(0).phase == TouchPhase.Ended) 
			{
				return true;
			}
		}		
		return false;
	}
	public static bool TouchIng()
	{
		if(Input.GetMouseButton(0))
		{
			return true;
		}
		if( Input.touchCount > 0)
		{     
			// Only a moving first touch counts, so a finger held still reports Stationary and
			// returns false, while a held mouse button returns true.
			if(Input.GetTouch(0).phase == TouchPhase.Moved) 
			{
				return true;
			}
		}		
		return false;
	} 


		
}
