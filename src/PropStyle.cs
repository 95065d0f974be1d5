/*
 * The concrete props. The add-time prop acts once, because its MaxTimer of 0 never arms the timer.
 * Auto-answer runs 20 seconds behind a static flag. The coin props raise CoinsPercent to 2 or 5
 * for PValue seconds, then restore 1. The experience prop does the same for EmpPercent. Each
 * InitSub copies the configured index and name into its class's static PINDEX and PNAME.
 */
using UnityEngine;
public class PropAddTimer : IProp
{
    public static int PINDEX = 1;
    public static string PNAME = "加5秒";
    public PropAddTimer()
    {
        
    }
  
    protected override void InitSub()
    {
        PINDEX = PIndex;
        PNAME = NAME;
        // With MaxTimer 0, Init leaves Timer at 0, so EndUse is never reached through the timer.
        MaxTimer = 0;
        Timer = 0;
        PType = PropType.PerTimer;
    }

    protected override void StartUse()
    {
        Debug.Log(NAME + "------");
        // PValue is truncated, so a configured 5.9 adds 5 seconds.
        GameFacade.Instance.AddTimer((int)PValue);
        GameFacade.Instance.dispatchEvent("UPropAddTime",null);
    }

    protected override void EndUse()
    {

    }
}

public class PropAutoAns : IProp
{
    public static int PINDEX = 3;
    public static string PNAME = "自动答题";
    private static bool _AutoAnsRun;
    public static bool AutoAnsRun { get { return _AutoAnsRun; } }
    public PropAutoAns()
    {
        
    }
    protected override void StartUse()
    {
        Debug.Log(NAME + "start------");

        GameFacade.Instance.dispatchEvent("UPropAUTOaNS", null);
        // The flag is static, so it reports whether any auto-answer prop is active.
        _AutoAnsRun =true;
    }

    protected override void EndUse()
    {
        Debug.Log(NAME + "end------");
        _AutoAnsRun = false;
    }
    protected override void InitSub()
    {
        PINDEX = PIndex;
        PNAME = NAME;
        // The duration is fixed at 20 seconds, independent of PValue.
        MaxTimer = 20;
        Timer = 0;
        PType = PropType.AutoAns;
    }
}

public class PropdoubleCoins : IProp
{
    public static int PINDEX = 4;
    public static string PNAME = "金币加倍";
    protected float percent;
    protected float normlper;
    public PropdoubleCoins()
    {
        percent = 2f;
    }
    protected override void StartUse()
    {
        Debug.Log(NAME + "------");
        normlper = 1;
        AnsConfig.ansConfig.CoinsPercent = percent;
        GameFacade.Instance.dispatchEvent("PaoTaState",PIndex);
    }

    protected override void EndUse()
    {
        AnsConfig.ansConfig.CoinsPercent = normlper;
        GlobalUIManager.Instance.PlayBgMusic();
    }
    protected override void InitSub()
    {
        // The guard keeps subclasses that inherit this InitSub from overwriting PropdoubleCoins'
        // statics.
        if (GetType() == typeof(PropdoubleCoins))
        {
            PINDEX = PIndex;
            PNAME = NAME;
        }
        // Example: PValue 30.7 gives a 30-second effect.
        MaxTimer = (int)PValue;
        Timer = 0;
        normlper = 1;
        // The coin props share PerCoins. Whichever started last owns the release slot, and only
        // its expiry restores CoinsPercent.
        PType = PropType.PerCoins;
    }
}


public class PropdoubleEmp : PropdoubleCoins
{
    public static string PNAME = "经验加倍";
    public PropdoubleEmp()
    {
        PNAME = NAME;
    }
    /// <summary>
    /// The experience prop inherits the coin prop's InitSub, so it uses PValue as its duration and
    /// PerCoins as its slot.
    /// </summary>
    protected override void StartUse()
    {
        Debug.Log(NAME + "------");
        normlper = 1;
        AnsConfig.ansConfig.EmpPercent = percent;
    }

    protected override void EndUse()
    {
        AnsConfig.ansConfig.EmpPercent = normlper;
    }
}

public class PropFiveCoins : PropdoubleCoins
{
    public static int PINDEX = 2;
    public static string PNAME = "金币5加倍";
    public PropFiveCoins() :base()
    {
        percent = 5;
    }
    /// <summary>
    /// This repeats the base setup, but assigns this class's own PINDEX and PNAME. The base guard
    /// skips the coin statics for this type.
    /// </summary>
    protected override void InitSub()
    {
        MaxTimer = (int)PValue;
        Timer = 0;
        normlper = 1;
        PINDEX = PIndex;
        PNAME =NAME;
        percent = 5;
        PType = PropType.PerCoins;
    }
}
