/*
 * Controls the login scene. Awake finds the panels under GameLoginPanel, Start loads XML and saved
 * player data, and most actions call HideAllPanel before activating the next panel.
 * CheckVersionUpdate fetches version XML, copies its URLs and scan flag into PlayerData, and asks
 * the Android activity to download a new APK when the version differs. SetQRCode stores a code and
 * starts SendInfoToServer, which posts device and code fields to the validate URL and picks the
 * Success or Fail panel from the parsed reply. Scene changes show the loading panel first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mono.Xml;
using UnityEngine;

public class GameLoginUI : MonoBehaviour
{
    /// <summary>
    /// These references are NonSerialized, so they never come from the Inspector; Awake fills them
    /// by path lookup.
    /// </summary>
    [NonSerialized]
    public GameObject mainPanel;

    [NonSerialized]
    public GameObject helpPanel;

    [NonSerialized]
    public GameObject loadingPanel;

    [NonSerialized]
    public GameObject BackGroundPanel;

    [NonSerialized]
    public GameObject ScanPanel;

    [NonSerialized]
    public GameObject ExperPanel;


    [NonSerialized]
    public GameObject SuccessPanel;

    [NonSerialized]
    public GameObject FailPanel;

    [NonSerialized]
    public GameObject NetChenkPanel;

    [NonSerialized]
    public GameObject Progress;

    [NonSerialized]
    public UILabel ErrorLabel;

    [NonSerialized]
    public UILabel DeviceNumberLabel;

    [NonSerialized]
    public UILabel experience_label;

    /// <summary>
    /// Static, so within one run it stays true after the first complete load, and later visits to
    /// this scene skip the three loads. LoadGameXml keeps its own separate flag.
    /// </summary>
    public static bool isLoadXml = false;

    /// <summary>
    /// Holds the panels that HideAllPanel deactivates. mainPanel and backButton are never added, so
    /// HideAllPanel leaves them as they are.
    /// </summary>
    private List<GameObject> allPanel_list;

    [NonSerialized]
    public GameObject backButton;

    /// <summary>
    /// These three values go out as form fields in SendInfoToServer.
    /// </summary>
    [HideInInspector]
    public string PhoneType = string.Empty;

    [HideInInspector]
    public string PhoneNumber = string.Empty;

    [HideInInspector]
    public string QRCode = string.Empty;

    private void Awake()
    {
        this.allPanel_list = new List<GameObject>();
        // Each path must match the scene hierarchy. If a child is missing, FindChild returns null
        // and reading .gameObject throws during Awake.
        this.loadingPanel = transform.FindChild("GameLoginPanel/LoadingPanel").gameObject;
        this.ScanPanel = transform.FindChild("GameLoginPanel/ScanPanel").gameObject;
        this.SuccessPanel = transform.FindChild("GameLoginPanel/SuccessPanel").gameObject;
        this.FailPanel = transform.FindChild("GameLoginPanel/FailPanel").gameObject;
        this.NetChenkPanel = transform.FindChild("GameLoginPanel/NetChenkPanel").gameObject;
        this.helpPanel = transform.FindChild("GameLoginPanel/HelpPanel").gameObject;
        this.ExperPanel = transform.FindChild("GameLoginPanel/ExperPanel").gameObject;
        this.mainPanel = transform.FindChild("GameLoginPanel/HomePage").gameObject;

        // The labels are searched under their panels, so the panel lookups above must run first.
        this.ErrorLabel = this.FailPanel.transform.FindChild("Center/ErrorLabel").GetComponent<UILabel>();
        this.DeviceNumberLabel = this.SuccessPanel.transform.FindChild("Center/DeviceNumberLabel").GetComponent<UILabel>();
        this.experience_label = this.ExperPanel.transform.FindChild("Center/ExperienceLabel").GetComponent<UILabel>();
        this.backButton = transform.FindChild("GameLoginPanel/HomePage/topleft").gameObject;

        this.allPanel_list.Add(this.loadingPanel);
        this.allPanel_list.Add(this.ScanPanel);
        this.allPanel_list.Add(this.SuccessPanel);
        this.allPanel_list.Add(this.FailPanel);
        this.allPanel_list.Add(this.NetChenkPanel);
        this.allPanel_list.Add(this.helpPanel);
        this.allPanel_list.Add(this.ExperPanel);
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so the loads run in sequence, each waiting
    /// for the previous one. HideAllPanel runs first so no sub-panel shows while loading.
    /// </summary>
    private IEnumerator Start()
    {
        HideAllPanel();

        if (isLoadXml == false)
        {
            // Image-target data loads first, then task nodes, then saved player data. The flag is
            // set only after all three finish, so an interrupted load is repeated the next time
            // this scene starts.
            yield return StartCoroutine(ImageTargetSourceManager.GetMe().LoadFileToClass());
            yield return StartCoroutine(GameTaskNodeManager.GetMe().LoadFileToClass());
            Debug.Log("@######################################################");
            yield return StartCoroutine(PlayerData.GetMe().LoadPlayerData());
            isLoadXml = true;
        }
    }

    /// <summary>
    /// Treats the device as activated only when the saved flag is set and the stored DeviceID
    /// equals the current one, so an activation saved under another ID sends the user to scanning.
    /// </summary>
    public IEnumerator CheckNetWork()
    {
        Debug.Log("是否激活的对应布尔值");

        if (PlayerData.GetMe().isActivation == true && PlayerData.GetMe().DeviceID ==AndroidMessage._Me.GetDeviceID())
        {
            // In the activated branch the version check is started but not awaited, so it runs
            // alongside the Main load.
            StartCoroutine(CheckVersionUpdate());
            HideAllPanel();
            loadingPanel.SetActive(true);
            // Main loads straight through LoadLevelAsync rather than LoadScene, so it activates as
            // soon as it is ready.
            Application.LoadLevelAsync("Main");
        }
        else
        {
            Debug.Log("显示扫描按钮++++++++++++++++++++++++++++++++++");
            HideAllPanel();
            // In the scan branch the check is awaited before the scan panel appears. If the
            // request succeeds, validateUrl is filled before a code can be sent.
            yield return StartCoroutine(CheckVersionUpdate());
            ScanPanel.SetActive(true);
        }
        yield return 0;
    }

    public void StopAPP()
    {
        Application.Quit();
    }

    public IEnumerator CheckVersionUpdate()  
    {
        WWW www = new WWW(AndroidMessage._Me.ServerCheckVersionURL + "com.fenlavo.bradenex.xml");
        Debug.Log(AndroidMessage._Me.ServerCheckVersionURL + "com.fenlavo.bradenex.xml+++++++++++++++++++++++++++++++");
        yield return www;

        // A network or HTTP error leaves gameVersionData unchanged and skips the update prompt.
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("www.text=" + www.text);
            // SmallXmlParser feeds the response text to GameVersionDataHandler. Its parsed fields
            // are then copied into PlayerData.
            SmallXmlParser parser = new SmallXmlParser();
            System.IO.TextReader input = new System.IO.StringReader(www.text);
            GameVersionDataHandler hander = new GameVersionDataHandler();
            parser.Parse(input, hander);
            PlayerData.GetMe().gameVersionData.validateUrl = hander.validateUrl;
            PlayerData.GetMe().gameVersionData.ExperienceURL = hander.ExperienceURL;
            PlayerData.GetMe().gameVersionData.isScan = hander.isScan;
            Debug.Log(" PlayerData.GetMe().gameVersionData.isScan=" + PlayerData.GetMe().gameVersionData.isScan);
            // This is plain string inequality, so any difference triggers the download; for
            // example, "1.2" against "1.2.0" counts as different.
            if (hander.version != AndroidMessage._Me.GetbundleVersion())
            {
                // Passes the new version and the APK URL to a DownLoadAPK method on Unity's
                // current Android activity.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("DownLoadAPK", hander.version, hander.downloadApkUrl);
            }
        }
    }

    public void ScanQRCode()
    {
        EasyCodeScanner.launchScanner(true, "正在扫描...", -1, true);
    }

    public void CancelQRCode()
    {
        // Returns to the scan panel only when no result panel is showing, so cancelling after a
        // reply keeps that result visible.
        if (SuccessPanel.activeSelf == false && FailPanel.activeSelf == false)
        {
            HideAllPanel();
            ScanPanel.SetActive(true);
        }
    }

    public void LinkServer()
    {
        StartCoroutine(CheckVersionUpdate());
    }

    public string GetDeviceType()
    {
        // Any platform other than iOS and Android, the Editor included, returns "other".
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "IOS";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return "Android";
        }
        return "other";
    }

    public void SetQRCode(string number)
    {
        // The code is stored before the send starts because SendInfoToServer reads this.QRCode
        // when it builds the form.
        this.QRCode = number;

        StartCoroutine(SendInfoToServer());
    }

    private IEnumerator SendInfoToServer()
    {
        WWWForm form = new WWWForm();
        form.AddField("PhoneType", this.PhoneType);
        form.AddField("DeviceID", AndroidMessage._Me.GetDeviceID());
        // A null PhoneNumber is sent as an empty field.
        if (PhoneNumber == null)
        {
            PhoneNumber = string.Empty;
        }
        form.AddField("PhoneNumber", this.PhoneNumber);
        form.AddField("QRCode", this.QRCode);
        form.AddField("Token", "YOUR_API_TOKEN");
        Debug.Log("DeviceID=" + AndroidMessage._Me.GetDeviceID());
        // Posts to the validateUrl that CheckVersionUpdate stored. If that request never
        // succeeded, the URL is whatever PlayerData already held.
        WWW www = new WWW(PlayerData.GetMe().gameVersionData.validateUrl, form);
        Debug.Log("validateUrl=" + PlayerData.GetMe().gameVersionData.validateUrl);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            if (www.isDone)
            {
                SmallXmlParser parser = new SmallXmlParser();
                System.IO.TextReader input = new System.IO.StringReader(www.text);
                ReceivedImformationHandler hander = new ReceivedImformationHandler();
                parser.Parse(input, hander);
                PlayerData.GetMe().receivedInformation.isSuccess = hander.isSuccess;
                PlayerData.GetMe().receivedInformation.avilibleDeviceCount = hander.avilibleDeviceCount;
                PlayerData.GetMe().receivedInformation.errorInformation = hander.errorInformation;
                Debug.Log("www.data=" + www.data);
                Debug.Log("PlayerData.GetMe().receivedInformation.isSuccess=" + PlayerData.GetMe().receivedInformation.isSuccess);
                // On "success" the activation flag and this device's ID are saved, so CheckNetWork
                // later goes straight to Main on this device. A reply that is neither "success"
                // nor "error" changes no panel.
                if (PlayerData.GetMe().receivedInformation.isSuccess == "success")
                {
                    PlayerData.GetMe().isActivation = true;
                    HideAllPanel();
                    this.SuccessPanel.SetActive(true);
                    // A missing device count shows "0"; otherwise the count is shown as text.
                    if (PlayerData.GetMe().receivedInformation.avilibleDeviceCount == null)
                    {
                        DeviceNumberLabel.text = "0";
                    }
                    else
                    {
                        DeviceNumberLabel.text = string.Empty + PlayerData.GetMe().receivedInformation.avilibleDeviceCount;
                    }
                    PlayerData.GetMe().DeviceID = AndroidMessage._Me.GetDeviceID();
                    PlayerData.GetMe().SavePlayerData();
                }
                else if (PlayerData.GetMe().receivedInformation.isSuccess == "error")
                {
                    HideAllPanel();
                    this.FailPanel.SetActive(true);
                    // Null and the codes "1", "2" and "3" each have their own message: unknown
                    // error, illegal operation, activation limit reached and invalid QR code. Any
                    // other value, such as "4", shows the server-busy message.
                    if (PlayerData.GetMe().receivedInformation.errorInformation == null)
                    {
                        this.ErrorLabel.text = "未知错误！";
                    }
                    else if (PlayerData.GetMe().receivedInformation.errorInformation == "1")
                    {
                        this.ErrorLabel.text = "非法操作！";
                    }
                    else if (PlayerData.GetMe().receivedInformation.errorInformation == "2")
                    {
                        this.ErrorLabel.text = "已达激活上限！";
                    }
                    else if (PlayerData.GetMe().receivedInformation.errorInformation == "3")
                    {
                        this.ErrorLabel.text = "二维码无效！";
                    }
                    else 
                    {
                        this.ErrorLabel.text = "服务器繁忙！";
                    }
                }
                // Dispose runs only on this parsed-reply path.
                www.Dispose();
            }
        }
        else
        {
            Debug.Log("SendInfoToServer error!");
            HideAllPanel();
            this.FailPanel.SetActive(true);
            // The network-failure text is written only when no error code remains from an earlier
            // reply. Otherwise ErrorLabel keeps the text it already had.
            if (PlayerData.GetMe().receivedInformation.errorInformation == null)
            {
                this.ErrorLabel.text = "网络链接失败！";
            }

            yield break;
        }
    }

    public void LoadExperiencePanel()
    {
        HideAllPanel();
        this.ExperPanel.SetActive(true);
        // The label shows the same URL that ClickExperienceUrl opens.
        this.experience_label.text = PlayerData.GetMe().gameVersionData.ExperienceURL;
    }

    public void ClickExperienceUrl()
    {
        Application.OpenURL(PlayerData.GetMe().gameVersionData.ExperienceURL.ToString());
    }


    public void LoadExperience()
    {
        HideAllPanel();
        this.loadingPanel.SetActive(true);
        StartCoroutine(LoadScene("Experience"));
    }

    public void CloseExperience()
    {
        HideAllPanel();
        this.ScanPanel.SetActive(true);
    }

    public void HelpButton()
    {
        HideAllPanel();
        this.helpPanel.SetActive(true);
    }

    public void StartGameButton()
    {
        HideAllPanel();
        this.loadingPanel.SetActive(true);
        StartCoroutine(LoadScene("Main"));
    }

    public void FailPanelCloseButton()
    {
        HideAllPanel();
        this.ScanPanel.SetActive(true);
    }

    public IEnumerator LoadScene(string name)
    {
        AsyncOperation op = Application.LoadLevelAsync(name);

        // With activation held, Unity reports progress 0.9 once the scene is loaded. The loop
        // waits for that point, then lets activation proceed and waits for the operation to
        // finish.
        op.allowSceneActivation = false;
        while (op.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }
        op.allowSceneActivation = true;
        yield return op;
    }

    public void IntoSingleCardScene()
    {
        // Unlike StartGameButton, this does not call HideAllPanel, so any open panel stays active
        // under the loading panel.
        this.loadingPanel.SetActive(true);
        StartCoroutine(LoadScene("SingleCard"));
    }

    public void IntoSceneCardScene()
    {
        this.loadingPanel.SetActive(true);
        StartCoroutine(LoadScene("SceneCard"));
    }

    public void HelpBackButton()
    {
        HideAllPanel();
        // mainPanel is not in allPanel_list, so it has to be activated here by hand.
        mainPanel.SetActive(true);
    }

    public void HideAllPanel()
    {
        // Only the panels registered in Awake are deactivated.
        foreach (GameObject go in allPanel_list)
        {
            go.SetActive(false);
        }
    }

    public void ExitGame()
    {
        // Player data is saved before quitting, so state changed in this scene is kept.
        PlayerData.GetMe().SavePlayerData();
        Application.Quit();
    }

}
