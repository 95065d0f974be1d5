/*
 * Runs the matchmaking screen. Start finds the labels and buttons by child path, shows the local
 * player's name and grade, and hides the opponent panel. MatchPlayer shows the searching state and
 * WaitStart shows the found opponent with a grade. Both reset the clock, and Update turns it into
 * an mm:ss display. The stop and back buttons both close this screen and hand control back to
 * MainView.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Match : MonoBehaviour {
    private UILabel labelTimer;
    private UILabel labelBottom;
    private UILabel labelRight;
    private UILabel labelMyName;
    private UILabel labelMatchName;
    private UILabel labelMyGrade;
    private UILabel labelMatchGrade;
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened Match.
    /// </summary>
    public static Match Instance;
    private GameObject leftPLayer, rightPLayer;
    /// <summary>
    /// 计时器
    /// </summary>
    public float timer { get; private set; }
    /// <summary>
    /// 后退按钮
    /// </summary>
    private UIButton backBtn;
    /// <summary>
    /// 停止匹配按钮
    /// </summary>
    private UIButton stopMatch;
    /// <summary>
    /// 计时器分钟
    /// </summary>
    private int minAmount;
    /// <summary>
    /// 计时器秒
    /// </summary>
    private int secondAmount = 50;
    private void Awake() {
        Instance = this;
    }
    // Use this for initialization  
    void Start() {
        // These paths must exist under this object; a missing child makes the lookup fail at
        // Start.
        leftPLayer = GameUtility.FindDeepChild(gameObject, "leftPLayer").gameObject;
        rightPLayer = GameUtility.FindDeepChild(gameObject, "rightPLayer").gameObject;
        labelTimer = GameUtility.FindDeepChild<UILabel>(gameObject, "labelTimer");
        labelBottom = GameUtility.FindDeepChild<UILabel>(gameObject, "labelBottom");
        labelRight = GameUtility.FindDeepChild<UILabel>(gameObject, "labelRight");
        labelMyName = GameUtility.FindDeepChild<UILabel>(gameObject, "leftPLayer/name");
        labelMatchName = GameUtility.FindDeepChild<UILabel>(gameObject, "rightPLayer/name");
        labelMyGrade = GameUtility.FindDeepChild<UILabel>(gameObject, "leftPLayer/PlayerGrade");
        labelMatchGrade = GameUtility.FindDeepChild<UILabel>(gameObject, "rightPLayer/PlayerGrade");
        stopMatch = GameUtility.FindDeepChild<UIButton>(gameObject, "stopMatch");
        backBtn = GameUtility.FindDeepChild<UIButton>(gameObject, "anchor_leftTop/backBtn");
        // Both buttons share one handler, so back and stop behave the same.
        UIEventListener.Get(stopMatch.gameObject).onClick += this.OnStopMatch;
        UIEventListener.Get(backBtn.gameObject).onClick += this.OnStopMatch;
        rightPLayer.SetActive(false);
        labelBottom.gameObject.SetActive(false);
        // GameData.Player must already be filled, which PhotoReceiver does when the player comes
        // online.
        labelMyName.text = GameData.Player.name;
        labelMyGrade.text = FindSisterManager.Instance.userSystem.GetGrade().ToString();
    }
    /// <summary>
    /// 停止匹配，事件
    /// </summary>

    public void OnStopMatch(GameObject go) {
        // Deactivating hides this screen; when it is shown again, OnEnable restarts the clock at
        // zero.
        gameObject.SetActive(false);
        MainView.Instance.gameObject.SetActive(true);
        MainView.Instance.OnStopMatch();
    }
    /// <summary>
    /// 请求匹配
    /// </summary>
    /// <param name="matchName">对手名字</param>
    public void MatchPlayer(string matchName) {
        // Restarting the clock makes the display begin again at 00:00 for the new search state.
        timer = 0;
        rightPLayer.SetActive(false);
        labelRight.gameObject.SetActive(true);
        labelBottom.gameObject.SetActive(false);

        // The name is set while the opponent panel is still hidden, so it is ready when WaitStart
        // shows it.
        labelMatchName.text = matchName;

    }
    /// <summary>
    /// 对战开始
    /// </summary>
    /// <param name="matchName">对手名字</param>
    /// <param name="lv">对手等级</param>
    public void WaitStart(string matchName, int lv) {
        timer = 0;
        rightPLayer.SetActive(true);
        labelRight.gameObject.SetActive(false);
        labelBottom.gameObject.SetActive(true);
        labelMatchName.text = matchName;
        labelMatchGrade.text = lv.ToString();
    }

    // Update is called once per frame  
    void Update() {

        if (Input.GetKeyDown(KeyCode.A)) {

        }
        else if (Input.GetKeyDown(KeyCode.B)) {

        }
        /*         
        Update时间增加  
        */
        timer += Time.deltaTime;//记录时间  
                                /*  
                                Timer转化一下变成 string 输出  
                                */
        minAmount = (int)timer / 60;
        // The cast applies before the division, so 125.7 seconds gives 125 / 60 = 2 minutes and
        // 125 % 60 = 5 seconds, shown as "02:05". PadLeft only adds zeros, so 100 minutes or more
        // shows three digits.
        secondAmount = (int)timer % 60;
        //UILabel显示计时器  
        labelTimer.text = minAmount.ToString().PadLeft(2, '0') + ":" + secondAmount.ToString().PadLeft(2, '0');
    }
    /// <summary>
    /// OnEnable runs each time the object is activated, so every showing of the screen starts from
    /// zero.
    /// </summary>
    private void OnEnable() {
        timer = 0f;
    }
}
