/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class InterducePageController : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	}
}
