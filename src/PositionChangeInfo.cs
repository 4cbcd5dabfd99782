using UnityEngine;
/// <summary>
///汉字四个人位置改变的信息
/// 分别是靠近卡片的四个地方
/// </summary>
public class PositionChangeInfo : MonoBehaviour {
	/// <summary>
	/// Four anchor points beside the card, set in the Inspector; Start does nothing with them.
	/// </summary>
	public Transform position1;
	public Transform position2;
	public Transform position3;
	public Transform position4;
	// Use this for initialization
	void Start () {
	
	}
}
