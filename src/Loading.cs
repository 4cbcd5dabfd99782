using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Loading : MonoBehaviour {
	void Awake()
	{

	}
	// Use this for initialization
	void Start () {
		StartCoroutine(Load());

	}
	
	IEnumerator Load()
	{
		// Loads the scene named in GameManager._Me.SceneName, so that must be set before this
		// scene starts.
		AsyncOperation asyn = SceneManager.LoadSceneAsync(GameManager._Me.SceneName);
		
		yield return asyn;
	}


	// Update is called once per frame
	void Update () {
		
	}
}
