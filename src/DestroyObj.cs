/*
 * Destroys its GameObject time seconds after Start runs, which is 1 second unless the inspector
 * sets another value.
 */
using UnityEngine;

public class DestroyObj : MonoBehaviour{
	public float time=1.0f;
	void Start () {
		Destroy(this.gameObject,time);
	}
}
