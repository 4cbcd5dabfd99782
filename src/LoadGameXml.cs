/*
 * Loads image-target data, then task-node data, once per run. A static flag guards it, separate
 * from GameLoginUI's own flag.
 */
using System.Collections;
using UnityEngine;

public class LoadGameXml : MonoBehaviour {

    public static bool isLoadXml = false;

    private IEnumerator Start()
    {
        if (isLoadXml == false)
        {
            yield return StartCoroutine(ImageTargetSourceManager.GetMe().LoadFileToClass());
            yield return StartCoroutine(GameTaskNodeManager.GetMe().LoadFileToClass());
            
            isLoadXml = true;
        }
    }

	void Update () {
	
	}
}
