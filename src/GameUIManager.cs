/*
 * Runs the in-game UI. It registers itself in the static _Me, finds its panels under AllPanels,
 * and each frame closes the intro panel on a click or touch, re-applies continuous autofocus to
 * the Vuforia camera and times the ShiBao panel. The timer alternates on two timestamps in
 * PlayerData while shibaoOpen is set. While timeStep is true the panel stays shown for one minute
 * from LastTime; then it is hidden for two minutes from tempTime. Start restores the toggle sprite
 * and shows the panel again when under three minutes have passed since LastTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vuforia;

public class GameUIManager : MonoBehaviour
{
    public UILabel TEST1;

    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one other scripts, such as
    /// HelpPageController, call through.
    /// </summary>
    [NonSerialized]
    public static GameUIManager _Me;

    private int time;

    [HideInInspector]
    public GameObject panelRoot;

    [HideInInspector]
    public GameObject panelParent;

    [HideInInspector]
    public GameObject CommunicationPanel;

    public UISprite shibaoSprite;

    public GameObject HelpPanel;

    public GameObject ShiBaoPanel;

    public GameObject isScanPanel;

    public GameObject InterducePanel;

    private void Awake()
    {
        GameUIManager._Me = this;
        // The three panels and shibaoSprite are found by path, replacing any Inspector value in
        // those public fields.
        this.panelRoot = this.transform.FindChild("AllPanels").gameObject;

        this.HelpPanel = this.panelRoot.transform.FindChild("HelpPanel").gameObject;
        this.ShiBaoPanel = this.panelRoot.transform.FindChild("ShiBaoPanel").gameObject;
        this.InterducePanel = this.panelRoot.transform.FindChild("InterducePanel").gameObject;

        this.shibaoSprite = this.HelpPanel.transform.FindChild("Center/Help_3/ShiBaoSprite").GetComponent<UISprite>();
    }

    private void Start()
    {

        HelpPanel.SetActive(false);

        if (PlayerData.GetMe().isNeedInerduceButton == true)
        {
            Debug.Log("#####################$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$");
            InterducePanel.SetActive(true);
            // The flag is cleared right after the intro is shown, so later loads of this scene
            // skip it unless something sets the flag again.
            PlayerData.GetMe().isNeedInerduceButton = false;
        }
            if (PlayerData.GetMe().shibaoOpen == true)
            {
                 shibaoSprite.spriteName = "open";
            }
            else
            {
                 shibaoSprite.spriteName = "off";
            }

        if (PlayerData.GetMe().timeStep == true && PlayerData.GetMe().isShiBaoPanelClosedWhenStopAPP == true)
        {
            // Convert.ToDateTime and DateTime.ToString both use the current culture, so the stored
            // text parses back while that culture is unchanged.
            DateTime t1 = Convert.ToDateTime(PlayerData.GetMe().LastTime);
            DateTime t2 = DateTime.Now;
            TimeSpan elapsed = t2 - t1;
            // Days, Hours and Minutes are components, not totals. For example, 2 min 59 s gives
            // Minutes 2 and the panel still shows; 3 min turns timeStep off.
            if (elapsed.Days > 0 || elapsed.Hours > 0 || elapsed.Minutes > 2)
            {
                PlayerData.GetMe().timeStep = false;
            }
            else
            {
                ShowShiBaoPanel(true);
            }
        }
        // The intro panel takes priority: when both are active, ShiBao is hidden.
        if (ShiBaoPanel.activeSelf == true && InterducePanel.activeSelf == true)
        {
            ShowShiBaoPanel(false);
        }

        // isScanPanel is optional and is only hidden when it has been assigned.
        if (this.isScanPanel != null)
        {
            this.isScanPanel.SetActive(false);
        }
    }

    public IEnumerator LoadScene(string name)
    {
        AsyncOperation op = Application.LoadLevelAsync(name);

        op.allowSceneActivation = false;
        while (op.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }
        op.allowSceneActivation = true;
        yield return op;
        // Clears the stored image target name once the new scene has finished loading.
        ItemMemory.GetMe().imageTargetName = string.Empty;
       
    }

    public void BackToHomePage()
    {
        // The scene load is only started here, so the state resets and audio stops below run right
        // away, not after the load.
        StartCoroutine(LoadScene("GameLogin"));
        XingliJinChangCharactorController.isComeToSishidi = false;
        ItemMemory.GetMe().imageTargetName = string.Empty;
        GameManager._Me.getAudioManager().StopqiaomenAudio();
        GameManager._Me.getAudioManager().StopSpeakAudio();
        GameManager._Me.getAudioManager().StopBackMusic();
    }

    void Update()
    {
        if (InterducePanel.activeSelf == true)
        {
            // Holding mouse button 0 or having exactly one touch closes the intro.
            if (Input.GetMouseButton(0) || Input.touchCount == 1)
            {
                InterducePanel.SetActive(false);
            }
        }
        time++;
        // 10000 is not a multiple of 300, so the gap around the wrap is 100 frames: focus is set
        // at 9900, then again when the counter resets to 0.
        if (time >= 10000)
        {
            time = 0;
        }
        if (VuforiaRuntimeUtilities.IsVuforiaEnabled() && time % 300 == 0)
        {
            CameraDevice.Instance.SetFocusMode(
                                CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }

        // The ShiBao timer only advances while shibaoOpen is set and the intro panel is hidden.
        if (PlayerData.GetMe().shibaoOpen == true)
        {
            if (InterducePanel.activeSelf == false)
            {
                if (PlayerData.GetMe().timeStep == true)
                {
                    DateTime t1 = Convert.ToDateTime(PlayerData.GetMe().LastTime);
                    DateTime t2 = DateTime.Now;
                    TimeSpan elapsed = t2 - t1;
                    // Shown phase: once a minute has passed since LastTime, the panel hides and
                    // tempTime marks the start of the hidden phase.
                    if (elapsed.Days > 0 || elapsed.Hours > 0 || elapsed.Minutes >= 1)
                    {
                        PlayerData.GetMe().tempTime = DateTime.Now.ToLocalTime().ToString();
                        ShowShiBaoPanel(false);
                        PlayerData.GetMe().timeStep = false;
                    }
                }
                else
                {
                    DateTime t1 = Convert.ToDateTime(PlayerData.GetMe().tempTime);
                    DateTime t2 = DateTime.Now;
                    TimeSpan elapsed = t2 - t1;
                    // Hidden phase: once two minutes have passed since tempTime, the panel shows
                    // and LastTime restarts the shown phase.
                    if (elapsed.Days > 0 || elapsed.Hours > 0 || elapsed.Minutes >= 2)
                    {
                        ShowShiBaoPanel(true);
                        PlayerData.GetMe().timeStep = true;
                        PlayerData.GetMe().LastTime = DateTime.Now.ToLocalTime().ToString();
                    }
                }
            }
        } 
            
    }

    public void ExitGame()
    {
        PlayerData.GetMe().SavePlayerData();

        Application.Quit();
    }

    public void ShowShiBaoPanel(bool isShow)
    {
        ShiBaoPanel.SetActive(isShow);
    }

    public void ShowHelpPanel()
    {
        HelpPanel.SetActive(true);
        Debug.Log("iiiiiiiiiiiiiiiiiooooooooooooooooooooooo");
    }

    public void OpenShiBao()
    {
        // LastTime is reset before the flag flips, so the timer restarts from this click. The save
        // right after keeps the new setting.
        PlayerData.GetMe().LastTime = DateTime.Now.ToLocalTime().ToString();
        PlayerData.GetMe().shibaoOpen = !PlayerData.GetMe().shibaoOpen;
        if (PlayerData.GetMe().shibaoOpen == true)
        {
            shibaoSprite.spriteName = "open";
        }
        else
        {
            shibaoSprite.spriteName = "off";
        }
        PlayerData.GetMe().SavePlayerData();
    }

    public void ClickExperienceUrl()
    {
        Application.OpenURL(PlayerData.GetMe().gameVersionData.ExperienceURL.ToString());
    }

    public void ClickShiBaoButton()
    {  
    }

    public void TakePhotoButtonClick()
    {
        AndroidMessage._Me.TakePhoto("AudioManager");
    }

    public void OpenPhotoButtonClick()
    {
        AndroidMessage._Me.OpenPhoto();
    }

    public void ReturnBackButtonClick()
    {
        Application.Quit();
    }

    public void ChangeCameraButtonClick()
    {
        AndroidMessage._Me.SetCameraDirection();
    }

}
