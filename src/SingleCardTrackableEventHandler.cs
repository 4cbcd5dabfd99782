/*
 * Handles a single card. On found it loads the card's items once per change of target and later
 * passes each item to ScreenScale. On lost it resets the AR camera instead of hiding the content.
 * Shared state lives in ItemMemory, which remembers the last loaded target and its objects, and in
 * GameAttribute.isLostTarget, which this class sets on found and on lost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vuforia;

public class SingleCardTrackableEventHandler : DDTrackableEventHandler
{
    #region 框架函数
    public override void Start()
    {

        base.Start();
    }

    void Update()
    {
    }
    #endregion
    /// <summary>
    /// 发现目标跟踪物后调用这里的方法
    /// </summary>
    public override void OnTrackingFound()
    {
            // The base enabling runs only when nothing is remembered; since OnTrackingLost never
            // disables renderers, remembered content stays as it was.
            if (ItemMemory.GetMe().memoryList.Count == 0)
            {
                base.OnTrackingFound();
            }
        
            GameAttribute.GetMe().isLostTarget = false;
            if (ItemMemory.GetMe().imageTargetName != gameObject.name)
            {
                foreach (Transform child in transform)
                {
                    Destroy(child.gameObject);
                }
                foreach (var go in ItemMemory.GetMe().memoryList)
                {
                    Destroy(go);
                }
                ItemMemory.GetMe().memoryList.Clear();

                foreach (TargetItem item in ImageTargetSourceManager.GetMe().GetTargetItemList(gameObject.name))
                {
                    GameObject _obj = GameAttribute.GetMe().LoadImageTargetChildPrefab(ResourcePath.SingleCardPath + item.prefabName, item.position, item.roatation, item.scale, transform);
                    GameManager._Me.getAudioManager().PlayBackMusic(ImageTargetSourceManager.GetMe().GetImageTargetSource(gameObject.name).bgAudio, true);
                    ItemMemory.GetMe().memoryList.Add(_obj);
                    Debug.Log(_obj.transform + "@@@@@@@@@@@@@@@@@@@@@@@############################");
                    StartCoroutine(setTarget(_obj.transform));
                }
                // Recorded after loading, so the comparison above reloads only when a different
                // card is found.
                ItemMemory.GetMe().imageTargetName = gameObject.name;
            }

        this.transform.position = Vector3.zero;

    }
    IEnumerator setTarget(Transform tran)
    {
        // Each loaded object is handed to ScreenScale half a second after it is created.
        yield return new WaitForSeconds(0.5f);
        ScreenScale._Me.SetTarget(tran);
    }


    
    //当跟踪不到时
    public override void OnTrackingLost()
    {
        GameObject GameObj = GameObject.Find("ARCamera");
        //将摄像头挪到原来的位置
        if (GameObj != null)
        {
            // GameObject.Find sees only active objects, so with no active ARCamera both resets are
            // skipped.
            GameObj.transform.position = new Vector3(0f, 0.56f, -13.6f);
        }

        //将摄像头的旋转复位
        if (GameObj != null)
        {
            GameObj.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        }

        GameAttribute.GetMe().isLostTarget = true;
    }
}
