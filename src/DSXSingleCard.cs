/*
 * On mouse release over a collider tagged singlecard within 100 units, it plays one of two
 * reactions on this card's animator. The first is animator state 1 through the shared animator
 * manager. The second is state 0 plus the xingli trigger.
 */
using UnityEngine;

public class DSXSingleCard : SingleCard {
	private int lastStateRanmdomValue;
	 void Update () {
		if(Input.GetMouseButtonUp(0)){
			Ray _ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(_ray,out hit,100)){
				if(hit.collider.tag=="singlecard")
				{
					int ranmdomValue=UnityEngine.Random.Range(1,3);
					// Range(1,3) yields only 1 or 2, and the stored value starts at 0. So the
					// first click picks either reaction and each later click takes the other: 2,
					// 1, 2, ...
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
