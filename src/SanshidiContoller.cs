/*
 * Places a character at a transform supplied by the caller and sets its animator state. A
 * coroutine steps the animator through states 0 to 5 on fixed delays. The class keeps no state of
 * its own.
 */
using System.Collections;
using UnityEngine;

public class SanshidiContoller : MonoBehaviour {
	public Transform movePos1Transfrom;
	public Transform movePos2Transfrom;
	public Transform movePos3Transfrom;
	public Transform movePos4Transfrom;
	void Awake()
	{

	}
	void Start()
	{

	}
	/// <summary>
	/// 设置状态  出现在场景中
	/// </summary>
	public  void SetState(Transform neededMoveTransform,int AniState, Animator ani)
	{
		Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@!!!!!!!!!!!!!!!!!!!!");
		// The position is set before the animator state, so the new state starts at the new
		// location.
		transform.position=neededMoveTransform.position;
		GameManager._Me.getAnimatorManager().SetAnimatorState(ani,AniState);
		Debug.Log("SANSHDIPOS 1"+this.transform.position);
	}
	public IEnumerator SanshidiInterducelirong(Animator ani)
	{
		//三十帝的动画
		GameManager._Me.getAnimatorManager().SetAnimatorState(ani,0);
		// States 0 to 4 are held for 5.8, 1.7, 1.8, 3.7 and 1.5 s, so state 5 begins 14.5 s after
		// the start.
		yield return new WaitForSeconds(5.8f);
		GameManager._Me.getAnimatorManager().SetAnimatorState(ani,1);
		yield return new WaitForSeconds(1.7f);
		GameManager._Me.getAnimatorManager().SetAnimatorState(ani,2);
		yield return new WaitForSeconds(1.8f);
		GameManager._Me.getAnimatorManager().SetAnimatorState(ani,3);
		yield return new WaitForSeconds(3.7f);
		GameManager._Me.getAnimatorManager().SetAnimatorState(ani,4);
		yield return new WaitForSeconds(1.5f);
		Debug.Log("%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
		// There is no wait after state 5, so the coroutine ends as soon as this state is applied.
		GameManager._Me.getAnimatorManager().SetAnimatorState(ani,5);	 
	}




}
