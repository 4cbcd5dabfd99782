/*
 * Places an object at one of four fixed world positions, each with a set yaw. It can also show or
 * hide the tongzi object and return shangzi to where it started. Start records shangzi's starting
 * position and hides tongzi, so the SetPos and SetActive calls are expected afterward.
 */
using UnityEngine;

public class TongziController : MonoBehaviour
{

   
    public GameObject tongzi;
    public GameObject shangzi;
    public Vector3 shanziOrigilePos;
    void Awake()
    {

        // Awake assigns these four positions and replaces Inspector values. SetPos1 to SetPos4
        // apply them as world positions, while the rotation is applied as local rotation.
        movePos1 = new Vector3(-3.92f, 0, 2.17f);
        movePos2 = new Vector3(0, 0.19f, 3.01f);
        movePos3 = new Vector3(-1.667f, 0, -3.56f);
        movePos4 = new Vector3(0, 0, -1.76f);
        Debug.Log("mpos1" + movePos1);
        Debug.Log("mpos1" + movePos2);
        Debug.Log("mpos1" + movePos3);
        Debug.Log("mpos1" + movePos4);
    }
    void Start()
    {
        shanziOrigilePos = shangzi.transform.position;

        SetActive(false);
    }

    /// <summary>
    /// This restores the position captured in Start and zeroes shangzi's local rotation.
    /// </summary>
    public void Shanzifuwei()
    {
        shangzi.transform.position = shanziOrigilePos;
        shangzi.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }


    #region 设置辈分
    public void SetPos1()
    {
        transform.localRotation = Quaternion.Euler(new Vector3(0, -143, 0));
        transform.position = movePos1;
        Debug.Log(transform.position+"ponitvalue");
    
    }

    public void SetPos2()
    {
        transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        transform.position = movePos2;
       
    }

    public void SetPos3()
    {
        transform.localRotation = Quaternion.Euler(new Vector3(0, -158, 0));
        transform.position = movePos3;
        
    }

    public void SetPos4()
    {
        transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        transform.position = movePos4;
        
    }
    #endregion

    /// <summary>
    /// This toggles the tongzi object, not this component's own GameObject.
    /// </summary>
    public void SetActive(bool isActive)
    {
        tongzi.SetActive(isActive);
    }

    public Transform movePosTransfrom1;
    public Transform movePosTransfrom2;
    public Transform movePosTransfrom3;
    public Transform movePosTransfrom4;



    public Vector3 movePos1;
    public Vector3 movePos2;
    public Vector3 movePos3;
    public Vector3 movePos4;
}
