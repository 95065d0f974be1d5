/*
 * Drives voice input and shows its progress on the YuYingLabel label. Awake decides once whether
 * voice input is supported. Start binds the Android plugin object only in that case and listens
 * for START_RECORDER. OnClick then starts the Android activity, shows the label and dispatches
 * StartReconder. The public string methods update the label, and Result and EndOfSpeech dispatch
 * ARSCENE_RECORDINGVOICERESULT with the text.
 */
using System;
using UnityEngine;



public class RecordingVoice : MonoBehaviour
{
    public string yuYingTitle = "比利听到您说：";

    private string[] _animationNames = new string[5];

    private string[] tempStrs = new string[5] { "待机", "飞翔", "跑步", "开炮", "唱歌" };

    private UILabel _yuYingLabel;
    public UILabel _recLabel;

    private AndroidJavaObject currentActivity;
    private AndroidJavaObject instance;

    private GameObject recorderResultLabel;

    //当前平台支持语音交互
    private bool isActive = true;

    private static RecordingVoice m_recordingVoice = null;
    /// <summary>
    /// Set in Awake, so it returns the most recently awakened instance, or null before any Awake.
    /// </summary>
    public static RecordingVoice Instance
    {
        get
        {
            return m_recordingVoice;
        }
    }

    void Awake()
    {
        m_recordingVoice = this;

        //判断是不是华为的手机当前版本
        var isHuaWei = SystemInfo.deviceModel.ToString().ToLower().Contains("huawei");
        // Reads the API level from the lowercased OS string. For text containing "api-29",
        // apiStart points at "api-" and the two characters after it parse to 29. A missing marker,
        // a string too short for two digits or a failed parse all leave apiIndex at 0.
        string systemMessage = SystemInfo.operatingSystem.ToLower();
        int apiStart = systemMessage.IndexOf("api-");
        int apiIndex = 0;
        if (apiStart >= 0 && systemMessage.Length >= apiStart + 6)
            int.TryParse(systemMessage.Substring(apiStart + 4, 2), out apiIndex);
        // Voice input is switched off only when the API level is 29 or higher and the device model
        // matched the checked substring. Every other device keeps it on, including those whose OS
        // string has no api- marker.
        if (apiIndex >= 29 && isHuaWei)
        {
            isActive = false;
        }
        else
        {
            isActive = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        // A label with this exact name must exist in the scene, or GetComponent on the null result
        // throws.
        _yuYingLabel = GameObject.Find("YuYingLabel").GetComponent<UILabel>();
        _yuYingLabel.gameObject.SetActive(false);
        _yuYingLabel.transform.localPosition = new Vector3(0, -180, 0);

        // Registered even when voice input is off, so OnClick can still show the unsupported
        // message; OnDestroy removes the same handler.
        EventListener.registerEvent("START_RECORDER", OnClick);
        if (isActive)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                //语音交互
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }
                // The plugin object is fetched only on Android with voice input on, the same
                // condition under which OnClick calls it.
                using (AndroidJavaClass mainjc = new AndroidJavaClass("com.priralix.voicetest.MainActivity"))
                {
                    //一定要调用静态方法instance才能拿到对象
                    instance = mainjc.CallStatic<AndroidJavaObject>("instance");
                    instance.Call("setContext", currentActivity);
                }
            }
        }
    }

    void OnDestroy()
    {
        EventListener.deleteEvent("START_RECORDER", OnClick);
    }

    public void OnClick(object obj)
    {
        if (Application.platform == RuntimePlatform.Android && isActive)
        {
            instance.Call("StartActivity1");
        }

        // Cancels a hide still pending from an earlier result, so the label stays visible for the
        // new session.
        CancelInvoke("HideYuYingLabel");
        _yuYingLabel.gameObject.SetActive(true);
        //如果支持语音交互，则直接调用启动录音
        if (isActive)
        {
            _yuYingLabel.text = "请您开始说话...";
            EventListener.dispatchEvent("StartReconder", new object());
        }
        else
        {
            _yuYingLabel.text = "当前系统不支持语音控制";
            // The unsupported message disappears after two seconds.
            Invoke("HideYuYingLabel", 2f);
        }
    }

    public void Result(string str)
    {
        RecordingResult(str);
    }

    public void StartUp()
    {
    }
    public void BeginOfSpeech(string str)
    {
        _yuYingLabel.text = str;
    }

    public void EndOfSpeech(string str)
    {
        _yuYingLabel.text = "网络不好,请检查网络!";
        EventListener.dispatchEvent("ARSCENE_RECORDINGVOICERESULT", str);
    }

    public void Init(string str)
    {
        _yuYingLabel.text = str;
    }

    public void StartRecording()
    {
        InvokeIOS.StartRecording();
    }

    /// <summary>
    /// Null or empty text becomes an empty string, so listeners always receive a non-null string
    /// and the label shows just the title.
    /// </summary>
    public void RecordingResult(string info)
    {
        string content;
        if (string.IsNullOrEmpty(info))
        {
            content = string.Empty;
        }
        else
        {
            content = info;
        }
        _yuYingLabel.text = yuYingTitle + content;
        Invoke("HideYuYingLabel", 2f);

        EventListener.dispatchEvent("ARSCENE_RECORDINGVOICERESULT", content);
    }


    private void CreateRecorderResultGo(string result)
    {
        // Builds a separate result label from the YuYingLabel prefab under UI Root, at the same
        // offset as the main label.
        recorderResultLabel = Instantiate(Resources.Load("YuYingLabel")) as GameObject;
        recorderResultLabel.transform.parent = GameObject.Find("UI Root").transform;
        recorderResultLabel.transform.localPosition = new Vector3(0, -180, 0);
        recorderResultLabel.transform.localScale = Vector3.one;
        recorderResultLabel.transform.localRotation = Quaternion.identity;

        recorderResultLabel.GetComponent<UILabel>().text = yuYingTitle + result;

    }
    void HideYuYingLabel()
    {
        _yuYingLabel.gameObject.SetActive(false);
    }
}
