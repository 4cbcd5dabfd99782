/*
 * Turns taps or clicks into steps of a scripted scene for whichever image target is currently
 * recorded in ItemMemory. Update checks the GameManager found-flags and, on a mouse-button or
 * single-touch release, calls NextTaskNode. NextTaskNode takes the part of the target name after
 * the first underscore and advances or resets taskNodeID. LoadNode then looks up that name's
 * GameTaskNode and runs the task node whose id matches, driving character controllers, animators
 * and audio, often through coroutines. currentNode and taskNodeID carry the position in the script
 * from one tap to the next.
 */
using UnityEngine;
using System.Collections;

public class GameInteractionManager : MonoBehaviour {

	public GameTaskNode currentNode;
	public int taskNodeID;

	private GameInteractionManager() {
		instance = this;
	}

	private static GameInteractionManager instance = new GameInteractionManager ();

	public static GameInteractionManager GetMe() {
		return instance;
	}

	public void NextTaskNode() {
		// Without an underscore there is no second segment, so the Split below would fail on index
		// 1.
		if (!ItemMemory.GetMe().imageTargetName.Contains ("_")) {
			return;
		}
		Debug.Log ("NextTaskNode");

		// Example: a target named "a_tongzi" gives "tongzi"; for "a_b_c" only "b" is used.
		string ImageName = ItemMemory.GetMe().imageTargetName.Split('_')[1];

		// A first tap, or a tap on a different image than the loaded node, restarts at id 0; a
		// repeat tap on the same image moves to the next id.
		if (null == currentNode) {
			taskNodeID = 0;

		} else if (currentNode.ImageName != ImageName) {
			Debug.Log ("$$$$$$$$$$$$$$$$$$$$$$$$$");
			taskNodeID = 0;
		} else { 
			Debug.Log ("%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%");
			taskNodeID++;
		}
		LoadNode (ImageName);

	}

	/// <summary>
	/// Each flag block is checked on its own, so if two flags are true in the same frame
	/// NextTaskNode runs once per true flag and taskNodeID advances that many times.
	/// </summary>
	void Update() {
		if (GameManager._Me.isFindTongzi) {
			// Fires on release of the left mouse button, or when exactly one touch ends this
			// frame.
			if (Input.GetMouseButtonUp (0) || (Input.touchCount == 1 && Input.GetTouch (0).phase == TouchPhase.Ended)) {
					NextTaskNode ();
			}
		}

		if (GameManager._Me.isFindLirong) {
			if (Input.GetMouseButtonUp (0) || (Input.touchCount == 1 && Input.GetTouch (0).phase == TouchPhase.Ended)) {
					NextTaskNode ();
			}
		}

		if (GameManager._Me.isFindZuorong) {
			if (Input.GetMouseButtonUp (0) || (Input.touchCount == 1 && Input.GetTouch (0).phase == TouchPhase.Ended)) {
				NextTaskNode ();
			}
		}
		if (GameManager._Me.isFindXingoi) {
			if (Input.GetMouseButtonUp (0) || (Input.touchCount == 1 && Input.GetTouch (0).phase == TouchPhase.Ended)) {
				// Taps are ignored while the static isComeToSishidi flag is true.
				if (!XingliJinChangCharactorController.isComeToSishidi) {
					NextTaskNode ();
				}
			}
		}
		if (GameManager._Me.isFindJinmenli) {
			if (Input.GetMouseButtonUp (0) || (Input.touchCount == 1 && Input.GetTouch (0).phase == TouchPhase.Ended)) {
				// The object is found by the full target name, not the part after the underscore,
				// and its child controllers decide whether the tap may advance.
				GameObject gobject = GameObject.Find (ItemMemory.GetMe ().imageTargetName);

				DashixiongController dsxController = gobject.GetComponentInChildren<DashixiongController> ();
				XiaoshimeiJinMenLiController xsmJMLController = gobject.GetComponentInChildren<XiaoshimeiJinMenLiController> ();
				// Advances only when the isIndahaqie flag is false and the isArrIateDoor flag is
				// true.
				if (!dsxController.isIndahaqie && xsmJMLController.isArrIateDoor) {
					NextTaskNode ();
				}
			}
		}
	}



	/// <summary>
	/// Halts the iTween motion on the FanMove object, waits 0.2 s, then places the TongziController
	/// at position 1 and activates it.
	/// </summary>
	IEnumerator shanziStop() {
		//停止扇子
		iTween.Stop(GameObject.FindObjectOfType<FanMove>().gameObject);
		yield return new WaitForSeconds (0.2f);
		TongziController tzController = GameObject.FindObjectOfType<TongziController> ();
		tzController.SetPos1 ();
		tzController.SetActive (true);
	}

	/// <summary>
	/// Sets the Animator under SanshidiContoller to state 3, then waits 2 s with no further steps.
	/// </summary>
	IEnumerator SanshidiPlay() {
		Animator sanshidiAni=GameObject.FindObjectOfType<SanshidiContoller> ().GetComponentInChildren<Animator>();
		GameManager._Me.getAnimatorManager ().SetAnimatorState (sanshidiAni, 3);
		yield return new WaitForSeconds (2f);
	}

	/// <summary>
	/// Sets the speaking animator state, plays the clip without looping, and returns the animator
	/// to state 0 after SpeakKeepTime seconds.
	/// </summary>
	IEnumerator PlaySpeak(Animator ani,string audio,float SpeakKeepTime,int speakState){
		GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, speakState);
		GameManager._Me.getAudioManager ().PlaySpeak (audio, false);
		yield return new WaitForSeconds (SpeakKeepTime);
		GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, 0);
	}
	/// <summary>
	/// Runs a bow state for 1.5 s, then speaks audio for SpeakKeepTime before going idle. It then
	/// nudges the character in 0.1 s steps until the counter reaches 0.3. Finally it speaks the
	/// clip "tz-5" for 9 s and returns to state 0.
	/// </summary>
	IEnumerator PlayTongziBow(Animator ani,string audio,float SpeakKeepTime,int speakState,int BowState){
		GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, BowState);
		yield return new WaitForSeconds (1.5f);
		GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, speakState);
		GameManager._Me.getAudioManager ().PlaySpeak (audio, false);
		yield return new WaitForSeconds (SpeakKeepTime);
		GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, 0);

		float nuodongShijian = 0f;
		while (nuodongShijian<0.3f) {
			yield return new WaitForSeconds (0.1f);
			// Each step turns 1.5 degrees about y and moves 0.04 along local x and z.
			ani.gameObject .transform.Rotate(0, 1.5f, 0);
			ani.transform.Translate (0.04f, 0, 0.04f);
			nuodongShijian +=0.1f;
		}
		GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, speakState);
		GameManager._Me.getAudioManager ().PlaySpeak ("tz-5", false);
		yield return new WaitForSeconds (9);
		GameManager._Me.getAnimatorManager ().SetAnimatorState (ani, 0);
	}


	public void LoadNode(string ImageName) {
		// currentNode becomes null when no node has this image name, so the next tap resets
		// taskNodeID to 0.
		currentNode = GameTaskNodeManager.GetMe().GetNode(ImageName);
		if (null != currentNode) {
			// Every task node whose id equals taskNodeID is run in list order, but a "return" in
			// any branch ends the whole method, skipping later matches.
			foreach (TaskNode node in currentNode.taskNode_list) {
				if (node.id == taskNodeID) {
					if (ImageName.Equals ("tongzi")) {
						//执行这个节点
						GameObject imageTargetObject = GameObject.Find (ItemMemory.GetMe ().imageTargetName);
						GameObject player = imageTargetObject.transform.FindChild (node.player1).gameObject;
						TongziController tzController = player.GetComponentInChildren<TongziController> ();
						Animator ani = player.GetComponentInChildren<Animator> ();
						FanMove move = player.GetComponentInChildren<FanMove> ();
						// The fan's rotation is stopped and reset before the DoNathing check, so
						// even a DoNathing node leaves the fan still.
						move.isRotote = false;
						move.gameObject.transform.localRotation = Quaternion.Euler (Vector3.zero);
						if (node.nodeName.Contains ("DoNathing")) {
							return;
						}
						// Branches are tested by substring in order, so the first match wins and
						// any name matching none of them gets position 4 and the bow sequence.
						if (node.nodeName.Contains ("tongzi1")) {
							StartCoroutine (shanziStop ());																				
							Debug.Log (move.transform.position+"tongzi1pos");
							StartCoroutine (PlaySpeak (ani, node.audio1, node.aniTime,node.animator1));
							// The second clip starts as looping background music while the first
							// is spoken.
							GameManager._Me.getAudioManager().PlayBackMusic(node.audio2, true);
						} else if (node.nodeName.Contains ("tongzi2")) {
							tzController.SetPos2 ();
							StartCoroutine (PlaySpeak (ani, node.audio1, node.aniTime,node.animator1));
						} else if (node.nodeName.Contains ("tongzi3")) {
							tzController.SetPos3 ();
							StartCoroutine (PlaySpeak (ani, node.audio1, node.aniTime,node.animator1));
						} else {
							tzController.SetPos4 ();
							// animator1 is passed as the speaking state and animator2 as the bow
							// state.
							StartCoroutine (PlayTongziBow (ani, node.audio1, node.aniTime,node.animator1,node.animator2));
						}
					}
					if (ImageName.Equals ("lirong")) {
						GameObject imageTargetObject1 = GameObject.Find (ItemMemory.GetMe ().imageTargetName);
						GameObject player1 = imageTargetObject1.transform.FindChild (node.player1).gameObject;
						SanshidiContoller sanshidiCon = player1.GetComponentInChildren<SanshidiContoller> ();
						Animator ani = player1.GetComponentInChildren<Animator> ();
						Debug.Log ("ssssssssssssssssssssssssssssssssssssssssssssssssss");
						// These names are compared exactly with Equals, unlike the Contains checks
						// in the other branches.
						if (node.nodeName.Equals ("lirong1")) {
							GameManager._Me.getAudioManager ().PlayBackMusic (node.audio1, true);
							sanshidiCon.SetState (sanshidiCon.movePos1Transfrom, node.animator1, ani);
							Debug.Log ("SANSHDIPOS " + sanshidiCon.transform.position);
						}
						if (node.nodeName.Equals ("lirong2")) {
							Debug.Log ("node.audio1___________________" + node.audio1 );
							sanshidiCon.SetState (sanshidiCon.movePos2Transfrom, node.animator1, ani);
						}
						if (node.nodeName.Equals ("lirong3")) {
							sanshidiCon.SetState (sanshidiCon.movePos3Transfrom, node.animator1, ani);
						}
						if (node.nodeName.Equals ("lirong4")) {
							sanshidiCon.SetState (sanshidiCon.movePos4Transfrom, node.animator1, ani);
						}
						if (node.nodeName.Equals ("lirong5")) {
							GameManager._Me.getAudioManager ().PlayBackMusic (node.audio1, true);
							GameManager._Me.getAudioManager ().PlaySpeak (node.audio2, false);
							// The looping music from audio1 and the speech from audio2 start
							// together with the introduction coroutine.
							StartCoroutine (sanshidiCon.SanshidiInterducelirong (ani));
						}
					}
					if (ImageName.Equals ("zuorong")) {
						//执行这个节点
						GameObject imageTargetObject2 = GameObject.Find (ItemMemory.GetMe ().imageTargetName);
						GameObject player2 = imageTargetObject2.transform.FindChild (node.player1).gameObject;
						ErshixiongController ershixiongController = player2.GetComponentInChildren<ErshixiongController> ();
						Animator ani = player2.GetComponentInChildren<Animator> ();
						// The introduction node is checked before DoNathing, so a name containing
						// both runs the introduction.
						if (node.nodeName.Contains ("ershixiongInterducezuorong")) {
							StartCoroutine (ershixiongController.ershixiongInterduceZuorong (ani, node.audio1));
						} else {
							if (node.nodeName.Contains ("DoNathing")) {
								return;
							}
							ershixiongController.SetState (node.animator1, ani);
						}

					}
					if (ImageName.Equals ("xingli")) {
						GameObject imageTargetObject3 = GameObject.Find (ItemMemory.GetMe ().imageTargetName);
						// No child is looked up by node.player1 here; each controller is searched
						// for anywhere under the target object.
						if (node.nodeName.Contains ("DoNathing")) {
							return;
						}
						if (node.nodeName.Contains ("xiaoshimei")) {
							xiaoshimeiXingliController xsimController = imageTargetObject3.GetComponentInChildren<xiaoshimeiXingliController> ();
							xsimController.ComeTosishidi ();
						} else if (node.nodeName.Contains ("dashixiong")) {
							dashixiongXingliController dsxController = imageTargetObject3.GetComponentInChildren<dashixiongXingliController> ();
							dsxController.ComeTosishidi ();
						} else if (node.nodeName.Contains ("sanshidi")) {
							sanshidiXingliController ssdController = imageTargetObject3.GetComponentInChildren<sanshidiXingliController> ();
							ssdController.ComeTosishidi ();
						} else if (node.nodeName.Contains ("interducexingli")) {
							SishidiXingliController ssdController = imageTargetObject3.GetComponentInChildren<SishidiXingliController> ();
							StartCoroutine (ssdController.WalkTOCenter ());
						}
					}
					if (ImageName.Equals ("jinmenli")) {
						GameObject imageTargetObject4 = GameObject.Find (ItemMemory.GetMe ().imageTargetName);

						// player2 names the child holding DashixiongController and player1 the
						// child holding XiaoshimeiJinMenLiController.
						GameObject dasixGobject = imageTargetObject4.transform.FindChild (node.player2).gameObject;
						GameObject xsmGobject = imageTargetObject4.transform.FindChild (node.player1).gameObject;
						XiaoshimeiJinMenLiController xsmController = xsmGobject.GetComponentInChildren<XiaoshimeiJinMenLiController> ();
						DashixiongController dsxController = dasixGobject.GetComponentInChildren<DashixiongController> ();
						Animator animatorXsm = xsmGobject.GetComponentInChildren<Animator> ();
						Animator animatorDsx = dasixGobject.GetComponentInChildren<Animator> ();
						Debug.Log("ISDAHAQIE___________________" + dsxController.isIndahaqie);
						// The hurryWait check comes after the lookups, so the children named by
						// player1 and player2 are still looked up first.
						if (node.nodeName.Contains ("hurryWait")) {
							return;
						}
						if (node.nodeName.Contains ("jinmenliqiaomen")) {
							StartCoroutine (xsmController.SetQiaoMenState (node.audio1, node.audio2, animatorXsm, node.animator1,node.aniTime));
						} else {
							if (node.nodeName.Contains ("jinmenlikaimen")) {
								Debug.Log(animatorXsm+"+++++++++++++++++++++++++++++++++++++++++++++++");
								// The second character's animator is switched to animator2 while
								// the DashixiongController coroutine runs the door sequence with
								// animator1 and both clips.
								GameManager._Me.getAnimatorManager().SetAnimatorState(animatorXsm,node.animator2);
								StartCoroutine(dsxController.SetJinMenLiKaiMenState(imageTargetObject4.transform,node.audio1,node.audio2,animatorDsx,node.animator1,"Scene_jinmenli"));
							} else {
								
								// Any node name that matches none of the earlier checks falls
								// through to this call.
								dsxController.DSXTakeXSM(imageTargetObject4,animatorDsx);
							}
						}
					}
				}
			}
		}
	}

}
