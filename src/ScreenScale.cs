/*
 * Lets touch input manipulate the target transform. Update turns a one-finger drag into x and y
 * deltas and a pinch into a scale step, and LateUpdate applies them as a rotation about z and a
 * uniform scale change. While GameAttribute reports the target lost, a touch that begins on a
 * collider tagged singlecard drags the target instead, and rotation stops until the finger lifts.
 * Nothing happens until a target is set.
 */
using UnityEngine;

public class ScreenScale : MonoBehaviour {
	public static ScreenScale _Me;
	public Transform target;
	private float distance=1.0f;
	private float xSpeed = 70.0f;
	private float ySpeed = 30.0f;
	float x = 0.0f;
	float y = 0.0f;
	private bool isRotate=true;
	private bool isMayChangeCard=true;
	Vector2 oldPosition1;
	Vector2 oldPosition2;
	
	private Vector3 screenSpace;
	private Vector3 curViewPos;
	private Vector3 offSet;
	private bool isTouchAnimalAtBegining=false;
	private bool isChangedCard=false;
	private bool isResetPartms=false;
	// Use this for initialization
	void Awake () {
		_Me=this;
	}
	void Start () {
	}
	public void SetTarget(Transform trans){
		target=trans;
		Debug.Log(target.name+"_______________________________________________&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
	}
	void Update () {
		//单指
		//**********************************************************************
		if(target)
		{
			if(Input.touchCount==1){
				if(Input.GetTouch(0).phase==TouchPhase.Moved){
					// Deltas build up only while the single finger keeps moving. A unit Mouse X
					// step adds -1.4 to x, and a unit Mouse Y step subtracts 0.6 from y. Any other
					// touch state resets both to 0.
					x += Input.GetAxis("Mouse X") * xSpeed * 0.02f*-1;
					y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
				}else{
					x=0;y=0;
				}
			}else{
				x=0;y=0;
			}
			//双指
			//**********************************************************************
			if(Input.touchCount>1){
				if(Input.GetTouch(0).phase==TouchPhase.Moved||Input.GetTouch(1).phase==TouchPhase.Moved){
					
					//第一个触点的位置以及第二个触点的位置
					Vector2 oP1=Input.GetTouch(0).position;
					Vector2 oP2=Input.GetTouch(1).position;
					// Spreading the fingers grows and pinching shrinks by 0.02, stopping once
					// scale y reaches 1.5 or drops to 0.5. On a first pinch both stored points are
					// zero, so that frame counts as spreading.
					if(isEnlarge(oldPosition1,oldPosition2,oP1,oP2)){
						if(target.transform.localScale.y<1.5f){
							distance=0.02f;
						}else{
							distance=0;
						}
					}else{
						if(target.transform.localScale.y>0.5f){
							distance=-0.02f;
						}else{
							distance=0;
						}
					}
					//每次都记录上一次两个触点的位置
					oldPosition1=oP1;
					oldPosition2=oP2;
					
				}
			}
		}
	}
	private void ResetPartms(){
		isRotate=true;
		isTouchAnimalAtBegining=false;
		
	}
	void LateUpdate () {
		if(target)
		{
			//旋转
			if(isRotate){
				SetRotation();
			}
			//双指
			//**********************************************************************
			if(Input.touchCount>1){
				if(Input.GetTouch(0).phase==TouchPhase.Moved||Input.GetTouch(1).phase==TouchPhase.Moved){
					// Update sets distance under the same condition earlier in the frame. Half the
					// step goes to each axis, 0.01 per frame, so scale y 1.495 becomes 1.505
					// before growth stops.
					target.transform.localScale+=distance*new Vector3(1,1,1)/2;
				}
			}
			
			//单指动画位置拖拽改变
			//**********************************************************************
			if(GameAttribute.GetMe().isLostTarget&&Input.touchCount==1){
				
				if(isTouchAnimalAtBegining){
					SetPosition();
					isRotate=false;
				}
				if(Input.GetTouch(0).phase==TouchPhase.Ended){
					isTouchAnimalAtBegining=false;
					isRotate=true;
				}
				if(!isTouchAnimalAtBegining){
					if(Input.GetTouch(0).phase==TouchPhase.Began){
						// Keeps the target's screen depth and its offset from the touched point.
						// SetPosition then moves the target at that depth without snapping its
						// centre to the finger.
						screenSpace=Camera.main.WorldToScreenPoint(target.transform.position);
						curViewPos=new Vector3(Input.mousePosition.x/Screen.width,Input.mousePosition.y/Screen.height,screenSpace.z);
						offSet=target.transform.position-Camera.main.ViewportToWorldPoint(curViewPos);
						Ray _ray=Camera.main.ViewportPointToRay(curViewPos);
						RaycastHit hit;
						if(Physics.Raycast(_ray,out hit)){
							if(hit.collider.tag=="singlecard")
							{
								isTouchAnimalAtBegining=true;
							}
						}
					}
				}
			}
		}
	}
	//动物位置设置
	//**********************************************************************
	public void SetPosition(){
		Vector3 curViewPos=new Vector3(Input.mousePosition.x/Screen.width,Input.mousePosition.y/Screen.height ,screenSpace.z);
		Vector3 wordPos=Camera.main.ViewportToWorldPoint(curViewPos);
		target.transform.position=wordPos+offSet;
		
	}
	//动物角度设置
	//**********************************************************************
	public void SetRotation(){
		if(target&&Input.touchCount==1){
			if(Input.GetTouch(0).phase==TouchPhase.Moved){
				float angle=GetRotation();
				// Building the rotation from z alone sets the local x and y rotation to 0.
				target.transform.localRotation=Quaternion.Euler(new Vector3(0,0,angle));
				}
			}
	}
	public float GetRotation(){
		// The larger of the two deltas picks the sign. With x=2 and y=0.5, 2 is added to the
		// current z angle; with x=0.5 and y=2, 0.5 is subtracted.
		if(Mathf.Abs(x)>Mathf.Abs(y)){
			return ClampAngle(x+target.transform.localRotation.eulerAngles.z);
		}else{
			return ClampAngle(-1*x+target.transform.localRotation.eulerAngles.z);
		}
	
	}
	public bool isEnlarge(Vector2 oP1,Vector2 oP2,Vector2 nP1,Vector2 nP2){
		//计算两点位置的距离，两点位置的变化引起
		float leng1=Mathf.Sqrt((oP1.x-oP2.x)*(oP1.x-oP2.x)+(oP1.y-oP2.y)*(oP1.y-oP2.y));
		float leng2=Mathf.Sqrt((nP1.x-nP2.x)*(nP1.x-nP2.x)+(nP1.y-nP2.y)*(nP1.y-nP2.y));
		if(leng1<leng2){
			return true;
		}else{
			return false;
		}
	}
	public float ClampAngle(float angle){
		return angle;
	}
}
