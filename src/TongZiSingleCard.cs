/*
 * On mouse press over any collider tagged singlecard within 100 units, it plays speech tz-4.2 with
 * animator state 1, or speech tz-4.1 with state 0 and the zuoyi trigger.
 */
using UnityEngine;

public class TongZiSingleCard : SingleCard {
	private int lastStateRanmdomValue;

	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray _ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(_ray,out hit,100)){
				if(hit.collider.tag=="singlecard"){
					int ranmdomValue=UnityEngine.Random.Range(1,3);
					// Values are 1 or 2 only and a repeat is redrawn, so the two reactions
					// alternate after the first press.
					while(ranmdomValue==lastStateRanmdomValue){
						ranmdomValue=UnityEngine.Random.Range(1,3);
					}
					lastStateRanmdomValue=ranmdomValue;
					if(ranmdomValue==1){
						GameManager._Me.getAudioManager().PlaySpeak("tz-4.2",false);
						GameManager._Me.getAnimatorManager().SetAnimatorState(singleCardAni,1);
					}else if(ranmdomValue==2){
						GameManager._Me.getAudioManager().PlaySpeak("tz-4.1",false);
						GameManager._Me.getAnimatorManager().SetAnimatorState(singleCardAni,0);
						singleCardAni.SetTrigger("zuoyi");
					}
				}
			}
		}
	}
}
