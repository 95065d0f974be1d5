/*
 * Base for a prop button. m_Start lets the subclass set PropName and PIndex through InitSub, then
 * finds the "eff_get" and "eff_use" children and the count label. It subscribes to "GetPropEff"
 * and "ReafrashProp", then dispatches "ReafrashProp" so registered buttons refresh their counts.
 * InitSub must run first, because the handlers look the prop up by PropName and PIndex.
 */
using UnityEngine;

public abstract class PropUIBehavior : UIBase
{
    protected string PropName;
    protected int PIndex;
    protected int PropNum;
    UILabel numlabel;
    PropUIEffPlay PropGS;
    PropUIEffPlay PropUS;
    public float timerPer { get; protected set; }

    public override void m_Start()
    {
        InitSub();
        PropGS = transform.Find("eff_get").GetComponent<PropUIEffPlay>();
        PropUS = transform.Find("eff_use").GetComponent<PropUIEffPlay>();
        numlabel = GetComponentInChildren<UILabel>();
        GameFacade.Instance.registerEvent("GetPropEff", Playeff);
        GameFacade.Instance.registerEvent("ReafrashProp", RefrashInfo);
        GameFacade.Instance.dispatchEvent("ReafrashProp", null);
        enabled = true;
    }

    /// <summary>
    /// 某道具时间
    /// </summary>
    protected virtual void Update()
    {
        if (GameFacade.Instance != null)
        {
            // This is polled every frame; subclasses call base.Update first and then read timerPer
            // for their sliders.
            timerPer = GameFacade.Instance.GetPropPercent(PropName);
        }
    }

    public override void Dispose()
    {
        enabled = false;
        base.Dispose();
    }
    /// <summary>
    /// 道具点击事件
    /// </summary>
    protected virtual void OnClick()
    {
        // Clicks outside the Answering state are ignored; no prop is used and no effect plays.
        if (GameFacade.Instance.gameState.GetState() == AnsState.Answering)
        {
            GameFacade.Instance.UsingProp(PropName);
            RefrashInfo(null);
            PropUS.Play();
        }
    }

    protected abstract void InitSub();
    void Playeff(object data)
    {
        int Index = (int)data;
        // Only the button whose PIndex equals the received index plays its get effect.
        if (Index == PIndex)
        {
            PropGS.Play();
        }
    }
    void RefrashInfo(object data)
    {
        PropNum = GameFacade.Instance.GetPropCount(PropName);
        numlabel.text = PropNum.ToString();
        // A count of zero or below disables the button, and any positive count enables it again.
        if (PropNum <= 0)
        {
            disabledButton();
        }
        else
        {
            enbledButton();
        }
    }
    void disabledButton()
    {
        GetComponent<UIButton>().isEnabled = false;
    }
    void enbledButton()
    {
        GetComponent<UIButton>().isEnabled = true;
    }
}
