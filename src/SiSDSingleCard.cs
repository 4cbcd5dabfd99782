/*
 * On mouse press over any collider tagged singlecard within 100 units, it either sets animator
 * state 1 through the animator manager, or sets state 0 and fires the baoquanli trigger.
 */
using UnityEngine;

public class SiSDSingleCard : SingleCard {
	private int lastStateRanmdomValue;
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray _ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(_ray,out hit,100)){
					if(hit.collider.tag=="singlecard"){
						int ranmdomValue=UnityEngine.Random.Range(1,3);
						// With only 1 and 2 possible and repeats redrawn, the two reactions
						// alternate after the first press.
						while(ranmdomValue==lastStateRanmdomValue){
							ranmdomValue=UnityEngine.Random.Range(1,3);
						}
						lastStateRanmdomValue=ranmdomValue;
						if(ranmdomValue==1){
							GameManager._Me.getAnimatorManager().SetAnimatorState(singleCardAni,1);
						}else if(ranmdomValue==2){
							GameManager._Me.getAnimatorManager().SetAnimatorState(singleCardAni,0);
							singleCardAni.SetTrigger("baoquanli");
							}
						}
					}
				
			}
	}
}
