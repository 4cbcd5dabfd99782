/*
 * Rounds near-zero projection matrix entries to exactly zero on every Vuforia camera whenever the
 * video background configuration changes; the cameras are collected once in Start.
 */
using UnityEngine;
using Vuforia;
using System;

/// <summary>
/// 须知：主要负责三维扫描功能修正
/// </summary>


public class FixProjectionMatrix : MonoBehaviour, IVideoBackgroundEventHandler
{
    private Camera[] mCameras;

	// Use this for initialization
	void Start ()
    {
        mCameras = VuforiaBehaviour.Instance.GetComponentsInChildren<Camera>();
        VuforiaBehaviour.Instance.RegisterVideoBgEventHandler(this);
	}
	
	// Update is called once per frame
	void Update () {
	    	
	}

    public void OnVideoBackgroundConfigChanged()
    {
        foreach (Camera c in mCameras)
        {
            // Matrix4x4 is a struct, so the edits go to a copy and take effect only when it is
            // assigned back below.
            Matrix4x4 proj = c.projectionMatrix;
            for (int i = 0; i < 16; ++i)
            {
                if (Math.Abs(proj[i]) < 0.000001)
                {
                    proj[i] = 0;
                }
            }

            c.projectionMatrix = proj;
        }
    }

    
}
