/*
 * Keeps one analytics object alive across scene loads. It starts a session in Start using the
 * channel enum's name and stops the session in OnDestroy. The public methods report button, rank
 * and level events with fixed labels.
 */
using UnityEngine;

public class TalkingDataMgr : MonoBehaviour
{
    public static TalkingDataMgr Instance;
    public ChanelEnum chanel;
    private string appkeyid = "YOUR_TALKINGDATA_APP_ID";
    private string talkingData = "talking not";

    // Use this for initialization
    void Awake()
    {
        // The first instance survives scene changes, and any later copy destroys its own
        // GameObject.
        if (Instance == null)
        {
            DontDestroyOnLoad(this);
            Instance = this;
        }
        else
        {
            if (Instance != this)
            {
                Destroy(this.gameObject);
            }
        }
    }

    void Start()
    {
        Debug.Log("启动TalkingDataStart!!!");
        TalkingDataPlugin.SetLogEnabled(true);
        TalkingDataPlugin.SetExceptionReportEnabled(true);
        TalkingDataPlugin.SessionStarted(appkeyid, chanel.ToString());
        // talkingData only records a status text, updated here and by the page methods.
        talkingData = "talkingData ok";
    }

    public void ArGame()
    {
        TalkingDataPlugin.TrackEventWithLabel("ar游戏按钮", "小熊比利");
    }

    public void SinglePlayerGame()
    {
        TalkingDataPlugin.TrackEventWithLabel("单人游戏按钮", "认知大作战");
    }

    public void VsGame()
    {
        TalkingDataPlugin.TrackEventWithLabel("联机对战按钮", "认知大作战");
    }

    public void GameRank()
    {
        TalkingDataPlugin.TrackEventWithLabel("游戏排行榜", "认知大作战");
    }

    public void GameGrade(int grade)
    {
        // The level number becomes part of the event name; for example, grade 3 produces "3级关卡".
        TalkingDataPlugin.TrackEventWithLabel(grade + "级关卡", "认知大作战");
    }

    //检测button按钮
    public void BtnClick()
    {
        // BtnClick and BtnLeaveClick must be paired with the same page name for the page's time to
        // be tracked.
        TalkingDataPlugin.TrackPageBegin("检测某一页");
        talkingData = "检测某一页";

    }

    //检测button离开
    public void BtnLeaveClick()
    {
        TalkingDataPlugin.TrackPageEnd("检测某一页");
        talkingData = "结束检测某一页";
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            TalkingDataPlugin.SessionStoped();
        }
    }

}
