/*
 * Drives one character through a scripted scene, using its NavMeshAgent, its Animator and the
 * shared GameManager audio and animator managers. SetJinMenLiKaiMenState is a coroutine that halts
 * the agent under the given image target, starts a door animation and plays two clips and an
 * animation on a fixed schedule. DSXTakeXSM sends this character toward outDoorPosTransform.
 * Update then checks distances every frame: near the door it carries the xsmJMLController object
 * as a child and heads for runAwayPosTransform, and near that point it hides every child renderer.
 * xsmJMLController must be assigned before this character comes within 0.3 of the door point,
 * because Update dereferences it there.
 */
using UnityEngine;
using System.Collections;

public class DashixiongController : MonoBehaviour {
	//大师兄走到门口的位置
	public Transform outDoorPosTransform;
	//大师兄逃跑的位置
	public Transform runAwayPosTransform;
	//小师妹通过大师兄后修改xsmJMLController位置的位置 
	public Transform xsmAtdsxBackPos;
	//大师兄的动画;
	public Animator ani;
	private NavMeshAgent agent;
	/// <summary>
	/// Set true for the whole of SetJinMenLiKaiMenState and cleared only after its final 0.3 s
	/// wait, so other code can poll it to see whether that sequence is still playing.
	/// </summary>
	public bool isIndahaqie;
	//控制小师妹进门礼动画的组建;
	public XiaoshimeiJinMenLiController xsmJMLController;
	
	void Awake()
	{
		agent=GetComponent<NavMeshAgent>();
		ani=GetComponent<Animator>();
	}
	//当检测到大师兄影像出现时的处理方式
	//傻蓝摇以及门出来
	public IEnumerator SetJinMenLiKaiMenState(Transform imageTarget,string dashixiongAudio,string doorAndShenLanYaoAudio,Animator dashixiongAni,int aniState ,string str)
	{
		isIndahaqie=true;
		xsmJMLController=imageTarget.GetComponentInChildren<XiaoshimeiJinMenLiController>();
		NavMeshAgent xsmAgent=xsmJMLController.GetComponent<NavMeshAgent>();
		// Setting an agent's destination to its current position stops it where it stands.
		xsmAgent.SetDestination(xsmJMLController.transform.position);//不要让小师妹继续走
		//门喀嚓喀嚓消失
		imageTarget.FindChild(str).GetComponent<DoorRotate>().ActiveDoorRotateAni();
		GameManager._Me.getAnimatorManager().SetAnimatorState(xsmJMLController.GetComponent<Animator>(), 0);
		GameManager._Me.getAudioManager().StopqiaomenAudio();//停止敲门音效
		
		//动画和声音同步
		GameManager._Me.getAudioManager().PlaySpeak(doorAndShenLanYaoAudio.Split('/')[0],false);
		Debug.Log(doorAndShenLanYaoAudio.Split('/')[0]+"111111111111111111111111111111");
		Debug.Log(doorAndShenLanYaoAudio.Split('/')[1]+"2222222222222222222222222222");
		yield return new WaitForSeconds(1.6f);
		GameManager._Me.getAnimatorManager().SetAnimatorState(dashixiongAni, aniState);
		GameManager._Me.getAudioManager().PlaySpeak(doorAndShenLanYaoAudio.Split('/')[1],false);
		yield return new WaitForSeconds(9.2f);
		GameManager._Me.getAnimatorManager().SetAnimatorState(dashixiongAni, 0);
		GameManager._Me.getAudioManager().PlaySpeak(dashixiongAudio,false);
		yield return new WaitForSeconds(0.3f);
		isIndahaqie=false;
	}
	//执法时大师兄向场景外走
	public void DSXTakeXSM(GameObject imageTarget,Animator dashixiongAni)
	{
		GameManager._Me.getAnimatorManager().SetAnimatorState(dashixiongAni,2);
		agent.SetDestination(outDoorPosTransform.position);
		xsmJMLController=imageTarget.GetComponentInChildren<XiaoshimeiJinMenLiController>();
	}
	//公用方法
	//大师兄消失，原来的位置没修改好 直接disable
	public void SetSelfDisable()
	{
		// Only the renderers are turned off, so the object stays active and Update keeps running.
		Renderer[]rendererer=GetComponentsInChildren<Renderer>();
		foreach (Renderer item in rendererer) {
			item.enabled=false;
		}
	}
	void Update()
	{
		//大师兄到门口后的转变
		//大师兄跳了之后
		if(Vector3.Distance(this.transform.position,outDoorPosTransform.position)<0.3f)
		{
			// Stops the agent before the other object is moved and reparented.
			agent.SetDestination(this.transform.position);
			xsmJMLController.transform.position=xsmAtdsxBackPos.position;
			 xsmJMLController.transform.localRotation=Quaternion.Euler(0,0,0);
			// The other object's agent is disabled so it no longer moves its own transform, and as
			// a child it then follows this character.
			xsmJMLController.GetComponent<NavMeshAgent>().enabled=false;
			xsmJMLController.transform.parent=this.transform;
			//大师兄拿武器动画
			Debug.Log("paoqilai");
			GameManager._Me.getAnimatorManager().SetAnimatorState(ani, 2);
			//小师妹的动画
			GameManager._Me.getAnimatorManager().SetAnimatorState(xsmJMLController.GetComponent<Animator>(), 4);
			agent.SetDestination(runAwayPosTransform.position);
			agent.speed=1.7f;
		}
		// This check also runs every frame once the point is reached, so the renderers are
		// switched off again on each frame.
		if(Vector3.Distance(this.transform.position,runAwayPosTransform.position)<0.5f)
		{
			SetSelfDisable();
		}
		
	}
	
}
