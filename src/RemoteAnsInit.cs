/*
 * Countdown shown before answering starts. Each enable hides the main timer label and the
 * stop-match control. It then counts WaitTingTimer seconds down, once per second, as mm:ss. At
 * zero it shows the main timer, sends message 6104 with AnsState.Answering and hides
 * RARMgr.ARM.pi. Disabling resets the count and shows stop-match again.
 */
using UnityEngine;
using DG.Tweening;

public class RemoteAnsInit : BaseBhv
{
    public int WaitTingTimer = 5;

    private int _Time;

    private bool IsTiming;

    private float timer;

    private UILabel TimerTxt;

    private UILabel WTimerTxt;

    private GameObject stopMatch;

    private int minAmount;
    private int secondAmount;

    protected override void Awake()
    {
        base.Awake();
        
        // Awake runs before the first OnEnable, which needs the labels InitSub finds.
        Init();
    }

    protected override void InitSub(params object[] data)
    {
        TimerTxt = GameUtility.FindDeepChild<UILabel>(transform.parent.gameObject, "labelTimer");
        // Both fields look up the name labelTimer, TimerTxt from the parent and WTimerTxt from
        // this object.
        WTimerTxt = GameUtility.FindDeepChild<UILabel>(gameObject, "labelTimer");
        stopMatch = GameUtility.FindDeepChild(transform.parent.gameObject, "stopMatch").gameObject;
        _Time = WaitTingTimer;
    }

    void OnEnable()
    {
        TimerTxt.enabled = false;
        IsTiming = true;
        timer = Time.time + 1;
        _Time = WaitTingTimer;
        minAmount = _Time / 60;
        secondAmount = _Time % 60;
        // A WaitTingTimer of 75 shows "01:15".
        WTimerTxt.text = minAmount.ToString().PadLeft(2, '0') + ":" + secondAmount.ToString().PadLeft(2, '0');
        stopMatch.SetActive(false);
    }

    void Update()
    {
        if (IsTiming)
        {
            // At most one second is taken per frame, so a frame stalled for several seconds still
            // drops the count by one.
            if (Time.time > timer)
            {
                timer = Time.time + 1;
                _Time--;
            }
            minAmount = _Time / 60;
            secondAmount = _Time % 60;

            WTimerTxt.text = minAmount.ToString().PadLeft(2, '0') + ":" + secondAmount.ToString().PadLeft(2, '0');

             if (_Time <= 0)
            {
                IsTiming = false;
                TimerTxt.enabled = true;
                CallBehavoirMethod(6104,null,new object[]{AnsState.Answering});
                RARMgr.ARM.pi.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        timer = Time.time + 1;
        _Time = WaitTingTimer;
        stopMatch.SetActive(true);
    }
}
