using UnityEngine;

public class test : MonoBehaviour {
	public string tt="iudf";
	// Use this for initialization
	void Start () {
		// Only logs a marker; tt is just exposed to the Inspector.
		Debug.Log("11111111111111111111111111ssssssssssssssssssssssssssss");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
