/*
 * Base card that finds the first Animator on itself or its children at Start, for subclasses to
 * drive.
 */
using UnityEngine;

public class SingleCard : MonoBehaviour {
	public  Animator singleCardAni;

	public virtual void Start () {
		singleCardAni=this.GetComponentInChildren<Animator>();
	}

	void Update () {
	
	}
}
