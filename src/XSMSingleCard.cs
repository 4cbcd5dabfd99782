/*
 * On mouse press over any collider tagged singlecard within 100 units, it sets animator state 1,
 * or state 0 plus the xingli trigger, through the shared animator manager.
 */
using UnityEngine;

public class XSMSingleCard : SingleCard {
	private int lastStateRanmdomValue;
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray _ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(_ray,out hit,100)){
				if(hit.collider.tag=="singlecard"){
					int ranmdomValue=UnityEngine.Random.Range(1,3);
					// Only 1 and 2 exist and a repeat is redrawn, so presses alternate between the
					// two reactions after the first.
					while(ranmdomValue==lastStateRanmdomValue){
						ranmdomValue=UnityEngine.Random.Range(1,3);
					}
					lastStateRanmdomValue=ranmdomValue;
					if(ranmdomValue==1){
						GameManager._Me.getAnimatorManager().SetAnimatorState(singleCardAni,1);
					}else if(ranmdomValue==2){
						GameManager._Me.getAnimatorManager().SetAnimatorState(singleCardAni,0);
						singleCardAni.SetTrigger("xingli");
					}
				}
			}
		}
	}
}
