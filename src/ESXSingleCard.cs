/*
 * On mouse press over any collider tagged singlecard within 100 units, it fires the tingxiong or
 * guixia trigger on this card's animator, never the same one twice in a row.
 */
using UnityEngine;

public class ESXSingleCard : SingleCard {
	private int lastStateRanmdomValue;
	 void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray _ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(_ray,out hit,100)){
				if(hit.collider.tag=="singlecard")
				{
					int ranmdomValue=UnityEngine.Random.Range(1,3);
					// A repeat is redrawn, and only 1 and 2 are possible, so the two triggers
					// strictly alternate after the first press.
					while(ranmdomValue==lastStateRanmdomValue){
						ranmdomValue=UnityEngine.Random.Range(1,3);
					}
					lastStateRanmdomValue=ranmdomValue;
					if(ranmdomValue==1){
						singleCardAni.SetTrigger("tingxiong");
					}else if(ranmdomValue==2){
						singleCardAni.SetTrigger("guixia");
					}
				}
			}
		}
	}
}
