/*
 * Extends the base show/hide handling for one scene card with content loading, audio and task
 * progress. On each found it first enables the hierarchy. If ItemMemory records a different target
 * as the last one loaded, it stops the audio, destroys the previous content and builds this
 * target's items from ImageTargetSourceManager. For certain name substrings it also advances the
 * GameInteractionManager task. Loaded objects stay in ItemMemory.memoryList, so finding the same
 * target again only re-enables them, while found and lost keep the GameManager found flags in step
 * with tracking.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// 美丽的海底世界
/// </summary>
public class SceneCardTrackableEventHandler1 : DDTrackableEventHandler
{
    private GameObject lostLoadGameObj;//丢失的实例化物体
    GameInteractionManager gameinteractionManager;
    private bool isFistLost =true;
  
    public override void Start()
    {
        Debug.Log("((((((((((((((((((((((");
        // Looked up before base.Start registers the handler, so the manager is set before any
        // tracking callback can use it; this throws if no active object named GameInteraction
        // exists.
        this.gameinteractionManager = GameObject.Find("GameInteraction").GetComponent<GameInteractionManager>();
        
        base.Start();
        
    }

    void Update()
    {
    }

    public override void OnTrackingFound()
    {
        Debug.Log("ONTRACKFIND");
        base.OnTrackingFound();
       
        if (ItemMemory.GetMe().imageTargetName != gameObject.name)
        {
            GameManager._Me.getAudioManager().andio_Speak.Stop();
            GameManager._Me.getAudioManager().andio_backMusic.Stop();
            GameManager._Me.getAudioManager().StopqiaomenAudio();
            // The name is recorded before loading, so this block runs once per change of target
            // rather than on every refind.
            ItemMemory.GetMe().imageTargetName = gameObject.name;
            foreach (Transform child in transform)
            {
                // Destroy is deferred to the end of the frame, so removing children while
                // iterating the transform does not disturb the loop.
                Destroy(child.gameObject);
            }
            foreach (var go in ItemMemory.GetMe().memoryList)
            {
                Destroy(go);
            }
            ItemMemory.GetMe().memoryList.Clear();

            Debug.Log("yyyyyyyyyyyyyyyyyyyyyyyyyySyyyy");
            foreach (TargetItem item in ImageTargetSourceManager.GetMe().GetTargetItemList(gameObject.name))
            {
                Debug.Log(item.prefabName + "TARGETNAME");
                GameObject _obj = GameAttribute.GetMe().LoadImageTargetChildPrefab(ResourcePath.SingleCardPath + item.prefabName, item.position, item.roatation, item.scale, transform);
                // Started once per item, with the same clip for every item of this target.
                GameManager._Me.getAudioManager().PlayBackMusic(ImageTargetSourceManager.GetMe().GetImageTargetSource(gameObject.name).bgAudio, true);
                if (item.isHide)
                    _obj.SetActive(false);
                ItemMemory.GetMe().memoryList.Add(_obj);
            }

            // Contains matches substrings, so a name that holds more than one of these advances
            // the task once for each match.
            if(gameObject.name.Contains("tongzi"))
            {
                gameinteractionManager.NextTaskNode();
                GameManager._Me.isFindTongzi = true;
            }
            if (gameObject.name.Contains("lirong"))
            {
                gameinteractionManager.NextTaskNode();
                GameManager._Me.isFindLirong = true;
            }
            if (gameObject.name.Contains("zuorong"))
            {
                gameinteractionManager.NextTaskNode();
                GameManager._Me.isFindZuorong = true;
            }
            if (gameObject.name.Contains("xingli"))
            {
                gameinteractionManager.NextTaskNode();
                GameManager._Me.isFindXingoi = true;
            }
            if (gameObject.name.Contains("jinmenli"))
            {
                gameinteractionManager.NextTaskNode();
                GameManager._Me.isFindJinmenli = true;
            }
        }




        // These run on every found, including refinds of the target already loaded, so the flags
        // return to true after a loss without advancing the task again.
        if (gameObject.name.Contains("tongzi"))
        {
            GameManager._Me.isFindTongzi = true;
        }
        if (gameObject.name.Contains("lirong"))
        {
            GameManager._Me.isFindLirong = true;
        }
        if (gameObject.name.Contains("zuorong"))
        {
            GameManager._Me.isFindZuorong = true;
        }
        if (gameObject.name.Contains("xingli"))
        {
            GameManager._Me.isFindXingoi = true;
        }
        if (gameObject.name.Contains("jinmenli"))
        {
            GameManager._Me.isFindJinmenli = true;
        }
    }

    public override void OnTrackingLost()
    {
        XingliJinChangCharactorController.isComeToSishidi = false;
        base.OnTrackingLost();
       
        if (gameObject.name.Contains("tongzi"))
        {
            GameManager._Me.isFindTongzi = false;
        }
        if (gameObject.name.Contains("lirong"))
        {
            GameManager._Me.isFindLirong = false;
        }
        if (gameObject.name.Contains("zuorong"))
        {
            GameManager._Me.isFindZuorong = false;
        }
        if (gameObject.name.Contains("xingli"))
        {
            GameManager._Me.isFindXingoi = false;
        }
        if (gameObject.name.Contains("jinmenli"))
        {
            GameManager._Me.isFindJinmenli = false;
        }

        GameManager._Me.getAudioManager().andio_Speak.Stop();
        GameAttribute.GetMe().isLostTarget = true;

        if (gameObject.name.Contains("tongzi"))
        {
            GameManager._Me.isFindTongzi = false;
        }
        if (gameObject.name.Contains("lirong"))
        {
            GameManager._Me.isFindLirong = false;
        }
        Debug.Log(gameObject.name);
    }


    
}
