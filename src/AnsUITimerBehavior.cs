/*
 * Shows the remaining time from ShowTimeInfo and turns the timer warning on or off from TimeWarn.
 */
using UnityEngine;

public class AnsUITimerBehavior : UIBase
{
    GameObject eff_daojishi;
    GameFacade GSM;
    UILabel TimerTxt;
	public override void m_Start()
	{
        GSM = GameFacade.Instance;

        GSM.registerEvent("ShowTimeInfo", ShowTimeInfo);
        GSM.registerEvent("TimeWarn", LastTimer);
        TimerTxt = transform.Find("TimerTxt").GetComponent<UILabel>();
        eff_daojishi = transform.Find("eff_daojishi").gameObject;
	}


    void ShowTimeInfo(object data)
    {
        // Seconds as MM:SS. For example, 600 gives h 10, hun 1 and gewhouw 0, so the text is
        // 10:00.
        int _m = (int)data;
        int h = _m / 60;
        int m = h == 0 ? _m : _m % 60;
        int hun = h / 10;
        int gewhouw = hun > 0 ? h % 10 : (h);
        int fen = m / 10;
        int fengew = fen > 0 ? m % 10 : (m);

        TimerTxt.text = hun.ToString() + gewhouw + ":" + fen + fengew;
    }

    void StartTimeWarn()
    {
        TweenScale ts = TimerTxt.gameObject.GetComponent<TweenScale>();
        TimerTxt.color = new Color(1,0,0);
        // The tween starts only when the style switches to PingPong, so repeated warnings don't
        // restart it.
        if (ts.style != UITweener.Style.PingPong)
        {
            ts.style = UITweener.Style.PingPong;
            ts.PlayForward();
        }
       
        if (!eff_daojishi.activeInHierarchy)
        {
            eff_daojishi.SetActive(true);
        }
    }
    void StopTimeWarn()
    {
        TweenScale ts = TimerTxt.gameObject.GetComponent<TweenScale>();
        TimerTxt.color = new Color(1, 1, 1);
        // Setting the style to Once ends the looping; the tween is not otherwise stopped here.
        if (!ts.enabled || ts.style != UITweener.Style.Once)
        {
            ts.style = UITweener.Style.Once;
        }
        if (eff_daojishi.activeInHierarchy)
        {
            eff_daojishi.SetActive(false);
        }
    }
    void LastTimer(object data)
    {

        // data must be a bool: true starts the warning and false stops it.
        bool isWarn = (bool)data;
        if (isWarn)
        {
            StartTimeWarn();
        }
        else
        {
            StopTimeWarn();
        }
    }
}
