/*
 * Moves a character to one of four preset points, picked at random and never the same as the
 * previous pick. It also runs a timed introduction coroutine at a fifth point. lastPositionValue,
 * set to 0 in Start, is the only state kept between calls.
 */
using System.Collections;
using UnityEngine;

public class ErshixiongController : MonoBehaviour {
	public Transform movePos1Transfrom;
	public Transform movePos2Transfrom;
	public Transform movePos3Transfrom;
	public Transform movePos4Transfrom;
	public Transform movePos5Transfrom;
	//记录上一次的位置;
	private int lastPositionValue;
	void Awake()
	{

	}
	void Start()
	{
		lastPositionValue=0;
	}
	//在指定位置出现 出现几号位置的选择是随机的;
	public void SetState(int AniState,Animator ani)
	{
		//二师兄动画
		int neededMoveInital=0;
		// The int overload of Random.Range excludes its maximum, so the result is 2 to 5, mapping
		// to movePos1 through movePos4.
		neededMoveInital=UnityEngine.Random.Range(2,6);
		// Draws again until the pick differs from the last one. On the first call
		// lastPositionValue is 0, which can never be drawn, so no redraw happens.
		while(neededMoveInital==lastPositionValue)
		{
			neededMoveInital=UnityEngine.Random.Range(2,6);
		}
		lastPositionValue=neededMoveInital;
		if(neededMoveInital==2)
		{
			GameManager._Me.getAnimatorManager().SetAnimatorState(ani,AniState);
			transform.position=movePos1Transfrom.position;
		}
		if(neededMoveInital==3)
		{
			GameManager._Me.getAnimatorManager().SetAnimatorState(ani,AniState);
			transform.position=movePos2Transfrom.position;
		}
		if(neededMoveInital==4)
		{
			GameManager._Me.getAnimatorManager().SetAnimatorState(ani,AniState);
			transform.position=movePos3Transfrom.position;
		}
		if(neededMoveInital==5)
		{
			GameManager._Me.getAnimatorManager().SetAnimatorState(ani,AniState);
			transform.position=movePos4Transfrom.position;
		}
	}
	//执法需要二师兄的相关介绍
	public  IEnumerator  ershixiongInterduceZuorong(Animator ani,string audio)
	{
		// The clip starts together with the animation timeline, which steps through states 0, 2, 3
		// and 1 over 6 + 4 + 3 + 4.5 = 17.5 s.
		GameManager._Me.getAudioManager().PlaySpeak(audio,false);
		transform.position=movePos5Transfrom.position;
		GameManager._Me.getAnimatorManager().SetAnimatorState(ani,0);
		yield return new WaitForSeconds(6);
		GameManager._Me.getAnimatorManager().SetAnimatorState(ani,2);
		yield return new WaitForSeconds(4);
		GameManager._Me.getAnimatorManager().SetAnimatorState(ani,3);
		yield return new WaitForSeconds(3);
		GameManager._Me.getAnimatorManager().SetAnimatorState(ani,1);
		yield return new WaitForSeconds(4.5f);
	}
}
