/*
 * Keeps one GameManager alive across scene loads and shares game-wide state through the static
 * _Me. The game-wide state is the found-flags that GameInteractionManager polls, a scanned-card
 * count and a pending scene name. It relays animator names to subscribers, routes scene changes
 * through a loading scene, and hands out the AnimatorManager and AudioManager components on its
 * own object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour {

	public static GameManager _Me;
	public delegate void AnimatorEventDelegate(string animatorName);
	public event AnimatorEventDelegate AnimatorEvent;

	public int scanledCardCount;
	public string SceneName;


	public bool isFindLirong;
	public bool isFindTongzi ;
	public bool isFindZuorong ;
	public bool isFindXingoi ;
	public bool isFindJinmenli ;

	void Awake () {
		// The first instance survives scene loads; any later one destroys its whole GameObject.
		if (_Me == null) {
			_Me = this;
			DontDestroyOnLoad (this);
		} else {
			Destroy (this.gameObject);
		}
	}



	public void SetAnimatorEvent(string animatorName) {
		if (AnimatorEvent != null)
			AnimatorEvent (animatorName);
	}

	public void LoadScene(string sceneName) {
		// The requested name is stored on the persistent instance, and only the scene named
		// "Loading" is loaded here.
		_Me.SceneName = sceneName;
		SceneManager.LoadScene ("Loading");
	}



	public AnimatorManager getAnimatorManager() {		
		return GetComponent<AnimatorManager>();
	}

	public AudioManager getAudioManager() {		
		return GetComponent<AudioManager>();

	}




	/// <summary>
	/// Both names must be substrings of one pair string, in either order. Example: "sanshidi" and
	/// "sishidi" both occur in "sishidi_sanshidi", giving true.
	/// </summary>
	public bool IsSecondCardFZcard(string lastTargetName, string CurrentTargetName) {
		string[] strArr = new string[]{"fztongzi_ershixiong", "dashixiong_wushimei", "ershixiong_sishidi", "sishidi_wushimei", "sishidi_sanshidi" };
		foreach (string str in strArr) {

			if (str.Contains (lastTargetName) && str.Contains (CurrentTargetName)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Uses the same pair list and test as IsSecondCardFZcard, so both give the same result for the
	/// same arguments.
	/// </summary>
	public bool IsTwoCardFZcard(string FirstTargetName, string SecondTargetName) {
		string[] strArr = new string[]{"fztongzi_ershixiong", "dashixiong_wushimei", "ershixiong_sishidi", "sishidi_wushimei", "sishidi_sanshidi" };
		foreach (string str in strArr) {
			if (str.Contains (FirstTargetName) && str.Contains (SecondTargetName)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Waits 0.3 s, copies the number of names in ItemMemory's targetNameList, then yields that
	/// count as the enumerator's next value.
	/// </summary>
	public IEnumerator CheckScanlCardCount() {
		yield return new WaitForSeconds (0.3f);
		scanledCardCount = ItemMemory.GetMe().targetNameList.Count;
		yield return scanledCardCount;
	}
	

}
