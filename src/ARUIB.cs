/*
 * Connects the AR screen's NGUI buttons to handlers that either forward to singleton managers or
 * dispatch EventListener events, and reacts to face-scan, voice and recognition events by toggling
 * widgets. Awake registers three event handlers and hides the recording indicator and frame
 * controls. Start binds every click and registers the other three handlers, and OnDestroy removes
 * all six. The photo, baike, language and camera-switch buttons are shown and hidden together
 * through SetGameObjectActive, driven by the face-scan event, the download buttons, the rescan
 * button and whether PlayerPrefs holds a lastBookName entry. Voice results go to an ARPaintModel
 * that is looked up in the scene on first use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ARUIB : MonoBehaviour
{
    public GameObject back; //  返回按钮

    public GameObject setting; // 设置按钮

    public GameObject chineseLanguage; // 中文
    public GameObject englishLanguage; // 英文

    public GameObject photoShot; // 拍照按钮
    public GameObject cameraSwitch; // 摄像头切换按钮

    public GameObject baike; // 百科按钮

    public GameObject scanFace; // 重新扫面按钮
    public GameObject downALLAsset; // 一键下载所有数据按钮
    public GameObject downIdentify; // 下载识别图按钮
    public GameObject downModel; // 下载模型按钮
    public GameObject closeDownPanel_all; // 关闭下载识别图和模型的面板

    public GameObject showDownPanel_model; // 显示下载模型的面板
    public GameObject closeDownPanel_model; // 关闭下载模型的面板

    public GameObject openShare; // 打开分享面板
    public GameObject closeShare; // 关闭分享面板
    public GameObject wechatFriend; // 微信好友分享
    public GameObject wechatZone; // 微信朋友圈

    public GameObject reconderState;  //是否录音
    /// <summary>
    /// huakuang, yuYingBtn and resetBtn start hidden in Awake, are shown together by the
    /// HUAKUANG_ACTIVE event and are hidden together again by ScanFace.
    /// </summary>
    public GameObject huakuang;
    public GameObject yuYingBtn;
    public GameObject resetBtn;

    /// <summary>
    /// Filled lazily on the first voice result with FindObjectOfType; if no ARPaintModel exists yet
    /// it stays null and the lookup is retried on the next result.
    /// </summary>
    private ARPaintModel m_ARPaintModel;
    Dictionary<int, string> m_voiceResultDic = new Dictionary<int, string>();

    /// <summary>
    /// Only these three handlers are registered here; HUAKUANG_ACTIVE and the two recognition
    /// events are registered at the end of Start.
    /// </summary>
    void Awake()
    {
        EventListener.registerEvent("Is_FaceScane", FaceScane);
        EventListener.registerEvent("ARSCENE_RECORDINGVOICERESULT", RecordingVoiceResult);
        EventListener.registerEvent("StartReconder", StartRecording);

        reconderState.SetActive(false);
        huakuang.SetActive(false);
        yuYingBtn.SetActive(false);
        resetBtn.SetActive(false);
    }
    /// <summary>
    /// Only asks for recording to start; the indicator and the selected sprite appear when the
    /// StartReconder event comes back and runs StartRecording.
    /// </summary>
    void YuYingHandle(GameObject go)
    {
        EventListener.dispatchEvent("START_RECORDER", new object());
    }
    /// <summary>
    /// Handler for HUAKUANG_ACTIVE; the payload is ignored.
    /// </summary>
    void ShowHuankuang(object data)
    {
        huakuang.SetActive(true);
        yuYingBtn.SetActive(true);
        resetBtn.SetActive(true);
    }

    /// <summary>
    /// Puts yuYingBtn into its recording look; RecordingVoiceResult reverses both changes when a
    /// result arrives.
    /// </summary>
    private void StartRecording(object button)
    {
        reconderState.SetActive(true);
        yuYingBtn.GetComponent<UISprite>().spriteName = "yuyin_selected";

    }
    /// <summary>
    /// The indicator and sprite are reset before any lookup, so the button leaves its recording
    /// state even when no ARPaintModel is found.
    /// </summary>
    private void RecordingVoiceResult(object info)
    {
        reconderState.SetActive(false);
        yuYingBtn.GetComponent<UISprite>().spriteName = "yuyin_idle";
        // The "as" cast yields null when the payload is not a string, and that null is passed on
        // to TriggerAction unchanged.
        string voiceResult = info as string;

        if (m_ARPaintModel == null)
        {
            UnityEngine.Object obj = GameObject.FindObjectOfType(typeof(ARPaintModel));
            m_ARPaintModel = obj as ARPaintModel;
        }
        if (m_ARPaintModel != null)
        {
            string name = m_ARPaintModel.TriggerAction(voiceResult);
            // A null or empty action name from TriggerAction logs a fixed message instead of the
            // name.
            if (!string.IsNullOrEmpty(name))
            {
                ValnoniaDebug.Log(name);
            }
            else
            {
                ValnoniaDebug.Log("长时间没有说话");
            }
        }
    }

    /// <summary>
    /// Removes all six handlers, including the three that Start added, so EventListener no longer
    /// holds delegates bound to this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        EventListener.deleteEvent("ARSCENE_RECORDINGVOICERESULT", RecordingVoiceResult);
        EventListener.deleteEvent("StartReconder", StartRecording);
        EventListener.deleteEvent("HUAKUANG_ACTIVE", ShowHuankuang);
        EventListener.deleteEvent("RECOGNITIONPICTUREFOUND", RecognitionPictureFound);
        EventListener.deleteEvent("RECOGNITIONPICTURELOST", RecognitionPictureLost);
        EventListener.deleteEvent("Is_FaceScane", FaceScane);
    }

    /// <summary>
    /// Each onClick is assigned with "=", so it replaces any click handler already stored on that
    /// object's UIEventListener rather than adding to it.
    /// </summary>
    void Start()
    {

        #region UI Button Link Method
        UIEventListener.Get(back).onClick = GoBack;
        UIEventListener.Get(setting).onClick = GoSetting;
        UIEventListener.Get(chineseLanguage).onClick = PlayChineseLanguage;
        UIEventListener.Get(englishLanguage).onClick = PlayEnglishLanguage;

        UIEventListener.Get(baike).onClick = PlayBaiKe;
        UIEventListener.Get(photoShot).onClick = PhotoShot;
        UIEventListener.Get(scanFace).onClick = ScanFace;
        UIEventListener.Get(downALLAsset).onClick = DownALLAsset;
        UIEventListener.Get(downIdentify).onClick = DownIdentify;
        UIEventListener.Get(downModel).onClick = DownModel;
        UIEventListener.Get(closeDownPanel_all).onClick = CloseDownAllAsset;
        UIEventListener.Get(showDownPanel_model).onClick = ShowDownModel;
        UIEventListener.Get(closeDownPanel_model).onClick = CloseDownModel;
        UIEventListener.Get(cameraSwitch).onClick = CameraSwitch;
        UIEventListener.Get(openShare).onClick = OpenShare;
        UIEventListener.Get(closeShare).onClick = CloseShare;
        UIEventListener.Get(wechatFriend).onClick = ShareWechatFriend;
        UIEventListener.Get(wechatZone).onClick = ShareWechatZone;
        // The share button starts hidden, and nothing else in this class shows it again.
        openShare.SetActive(false);

        UIEventListener.Get(yuYingBtn).onClick = YuYingHandle;

        #endregion
        EventListener.registerEvent("HUAKUANG_ACTIVE", ShowHuankuang);
        // With no saved lastBookName the five feature buttons start hidden; with one, they keep
        // whatever state the scene gave them.
        if (PlayerPrefs.HasKey("lastBookName"))
        {
            // 如果有识别记录

        }
        else
        {
            // 如果没有识别记录
            SetGameObjectActive(false);
        }


        EventListener.registerEvent("RECOGNITIONPICTUREFOUND", RecognitionPictureFound);
        EventListener.registerEvent("RECOGNITIONPICTURELOST", RecognitionPictureLost);
    }





    /// <summary>
    /// The payload must be a boxed bool: unboxing throws on null or on any other type. true shows
    /// the five feature buttons and false hides them.
    /// </summary>
    void FaceScane(System.Object o)
    {
        bool isFace = (bool)o;
        SetGameObjectActive(isFace);


    }



    /// <summary>
    /// Resets the object named HuaKuangSceneParent to the world origin with no rotation;
    /// GameObject.Find only returns active objects, so nothing happens if it is missing or
    /// inactive.
    /// </summary>
    void RecognitionPictureFound(System.Object o)
    {

        GameObject go = UnityEngine.GameObject.Find("HuaKuangSceneParent");

        if (go != null)
        {
            go.transform.position = Vector3.zero;
            go.transform.rotation = Quaternion.identity;
        }
    }
    void RecognitionPictureLost(System.Object o)
    {
    }

    #region UI Button Hanlde Method

    void GoBack(GameObject button)
    {
        SceneManager.LoadLastScene();
    }
    void GoSetting(GameObject button)
    {
        SceneManager.LoadScene("Setting");
    }
    void PlayChineseLanguage(GameObject button)
    {
        EventListener.dispatchEvent("RESOURCE_PLAY_ISCHINESE", false);
    }
    void PlayEnglishLanguage(GameObject button)
    {
        EventListener.dispatchEvent("RESOURCE_PLAY_ISCHINESE", true);
    }
    void PlayBaiKe(GameObject button)
    {
        ValnoniaDebug.Log("播放百科功能！");
        EventListener.dispatchEvent("RESOURCE_PLAY_BAIKE", true);
    }
    /// <summary>
    /// Clears the stored data surface, hands the rescan to ARUIManager and sets
    /// GameManage.isNotArFrame, then hides the feature buttons and the three frame controls that
    /// HUAKUANG_ACTIVE had shown.
    /// </summary>
    void ScanFace(GameObject button)
    {

        SurfaceSceneManage.shared().SetDataSurface(string.Empty);
        ARUIManager.Instance.ScanFace();
        GameManage.isNotArFrame = true;

        SetGameObjectActive(false);
        yuYingBtn.SetActive(false);
        resetBtn.SetActive(false);
        huakuang.SetActive(false);
    }
    void PhotoShot(GameObject button)
    {

        ShotManager.Instance.Shot();

    }
    void CameraSwitch(GameObject button)
    {

        ARUIManager.Instance.CameraDeviceChange();

    }
    /// <summary>
    /// The feature buttons are shown as soon as the download is requested, not when it finishes.
    /// </summary>
    void DownALLAsset(GameObject button)
    {

        ARUIManager.Instance.DownAllAsset();
        SetGameObjectActive(true);
    }
    /// <summary>
    /// Like DownALLAsset, this shows the feature buttons right after requesting the download.
    /// </summary>
    void DownIdentify(GameObject button)
    {
        ARUIManager.Instance.DownloadIdentify();
        SetGameObjectActive(true);
    }
    void DownModel(GameObject button)
    {
        ARUIManager.Instance.DownModel();
    }

    void CloseDownAllAsset(GameObject button)
    {

        ARUIManager.Instance.CloseDownAllAsset();



    }

    void ShowDownModel(GameObject button)
    {

        ARUIManager.Instance.ShowDownModel();
    }

    void CloseDownModel(GameObject button)
    {

        ARUIManager.Instance.CloseDownModel();
    }

    void OpenShare(GameObject button)
    {
        ShareManager.Instance.ShowShare();
    }

    /// <summary>
    /// Closing the share panel also closes the shot preview.
    /// </summary>
    void CloseShare(GameObject button)
    {
        ShareManager.Instance.HideShare();
        ShotManager.Instance.CloseShot();
    }

    void ShareWechatFriend(GameObject button)
    {
        ShareManager.Instance.WechatShareFriend();
    }

    void ShareWechatZone(GameObject button)
    {
        ShareManager.Instance.WechatShareZone();
    }

    /// <summary>
    /// 控制GameObject的显示和隐藏，在扫面完相应的图片后调用
    /// </summary>
    /// <param name="trueOrFalse">bool类型，true为显示，false为隐藏</param>
    private void SetGameObjectActive(bool trueOrFalse)
    {
        // Only these five buttons are affected; back, setting, scanFace, the download controls and
        // the share controls keep their state.
        photoShot.SetActive(trueOrFalse);
        baike.SetActive(trueOrFalse);
        chineseLanguage.SetActive(trueOrFalse);
        englishLanguage.SetActive(trueOrFalse);
        cameraSwitch.SetActive(trueOrFalse);
    }




    #endregion
}
