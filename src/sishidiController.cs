/*
 * Moves this object endlessly between random points along a three-node iTween path. Start places
 * it at the start transform and adds an iTweenPath. TweenTarget builds a leg from the current
 * position through a midpoint to a random target, and AnimationEnd, named as iTween's completion
 * callback, starts the next leg. SetState and SetInterduceState drive an Animator through the
 * shared animator manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class sishidiController : MonoBehaviour
{
		
		private Vector3 target;
		private Vector3 midlePosition;
		private iTweenPath itweenPath;
		private  float speed=3;
		private float timer;
		public Transform sishidiStartPosTransform;
		Vector3[] paths=new Vector3[3];
		int midlePointFanwei=1;
		[HideInInspector]
		void Start ()
		{
		transform.position=sishidiStartPosTransform.position;
		//t给itweenpath一些必要条件
		itweenPath=gameObject.AddComponent<iTweenPath>();
		itweenPath.nodeCount=3;
		for(int i=1;i<itweenPath.nodeCount;i++){
			itweenPath.nodes.Add(transform.position);
		}
		TweenTarget ();	
		}
		void Update(){

		}
		void TweenTarget ()
		{
				// Stops any running tween on this object so the new leg doesn't run alongside the
				// old one.
				iTween.Stop (gameObject);
				// The integer Range excludes its maximum, so x falls in -3..2 and z in -3..0, at
				// height 1.
				target = new Vector3 (UnityEngine.Random.Range (-3, 3), 1, UnityEngine.Random.Range (-3, 1)); 
				
				Hashtable ht = new Hashtable ();
				ht.Add ("easeType", iTween.EaseType.linear);
				ht.Add ("orienttopath", true);
				ht.Add ("speed", speed);
				ht.Add ("NamedValueColor", "_SpecColor");
				ht.Add ("delay", 0.1f);
				
		ht.Add ("loopType", "none");
		ht.Add("onstart","AnimationStart");
		ht.Add("onstartparams",5f);
		ht.Add("onstarttarget",gameObject);
		ht.Add("oncomplete", "AnimationEnd");			
				ht.Add ("oncompleteparams", "end");
				ht.Add ("oncompletetarget", gameObject);
				ht.Add("onupdate","AnimationUpdate");
		ht.Add("onupdatetarget",gameObject);
		ht.Add("onupdateparams",true);
				//坐标 位置
				midlePointFanwei*=-1;
				itweenPath.nodes [0] = transform.position;
				itweenPath.nodes [1] =new Vector3((transform.position.x+target.x)/2*midlePointFanwei,0,(transform.position.x+target.x)/2*midlePointFanwei);
				itweenPath.nodes [2] = target;
				
				paths[0]=itweenPath.nodes [0];
				paths[1]=itweenPath.nodes [1];
				paths[2]=itweenPath.nodes [2];
				
				ht.Add ("path",paths);
				
				//开始
				Debug.Log("位移");
				iTween.MoveTo (gameObject, ht);
		}
		void AnimationEnd ()
		{
		Debug.Log("daodamudidi");
		TweenTarget ();
		}
						
				public void SetState ( Animator ani, int aniState,string audio)
				{
						GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, aniState);
						GameManager._Me.getAudioManager ().PlaySpeak (audio, false);
				}
	/// <summary>
	/// Must be run with StartCoroutine. It steps through states 0, 1, 2 and 3 with waits of 3, 2, 2
	/// and 2 seconds, then returns to 0 after 9 seconds.
	/// </summary>
	public IEnumerator SetInterduceState(Animator ani){
			GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, 0);		
			yield return new WaitForSeconds(3);
			GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, 1);		
		yield return new WaitForSeconds(2);
			GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, 2);		
			yield return new WaitForSeconds(2);
			GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, 3);		
			yield return new WaitForSeconds(2);
			GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, 0);		
	}
}
