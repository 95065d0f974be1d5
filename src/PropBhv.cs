/*
 * Base for prop buttons. InitSub picks an IPropHandle from the init data and lets the subclass
 * accept it through SetProp. It then hooks the handle's Start and End callbacks to the subclass
 * effects and wires the button click. A click asks message 1107 for the prop count; only a
 * positive count runs the subclass click action, plays the use and get effects and sends 1106 with
 * the index. UpdateInfo shows that count on the label and enables the button accordingly.
 */
using UnityEngine;

public abstract class PropBhv : BaseBhv
{
    //道具数量Label
    private UILabel pnum;

    protected IPropHandle prop;

    //UI开启结束界面
    private PropUIEffPlay PropGS;

    private PropUIEffPlay PropUS;

    protected AnsEffect clickPropEff;

    protected AnsEffect createPropFLEff;

    protected abstract bool SetProp(IPropHandle prop);

    private BehaviorState BS = new BehaviorState();

    private bool IsCanInit = true;

    protected override void Awake()
    {
        base.Awake();

        // Kept disabled until a prop is accepted, so a subclass Update calling prop.Update does
        // not run before prop is set.
        enabled = false;
    }

    protected override void InitSub(params object[] data)
    {
        if (data != null)
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null) continue;

                if (GameTool.IsEqualBaseType(data[i], "IPropHandle"))
                    IsCanInit = SetProp((IPropHandle)data[i]);
            }

        PropGS = transform.Find("eff_get").GetComponent<PropUIEffPlay>();

        PropUS = transform.Find("eff_use").GetComponent<PropUIEffPlay>();

        pnum = GetComponentInChildren<UILabel>();

        // IsCanInit is cleared after wiring, so later Init calls skip the callbacks and the extra
        // click listener unless SetProp accepts another handle.
        if (prop != null && IsCanInit)
        {
            prop.Start = PropStartEffect;
            prop.End = PropEndEffect;
            enabled = true;
            Debug.Log(gameObject.name + "GetComponent<UIButton>().onClick.Add(new EventDelegate(m_OnClick))");
            prop.InitBase(data);
            GetComponent<UIButton>().onClick.Add(new EventDelegate(m_OnClick));
            IsCanInit = false;
        }
    }

    //道具点击事件为道具单例创建道具效果实现逻辑
    private void m_OnClick()
    {
        CallBehavoirMethod(1107,BS,new object[]{prop.PIndex});
        // The 1107 handler must leave an int in BS.BehaviorData, as it is unboxed directly.
        int ic = (int)BS.BehaviorData;
        if (ic > 0)
        {
            PropOnClick();

            PropUS.Play();

            PropGS.Play();

            CallBehavoirMethod(1106, null, new object[] { prop.PIndex });

            enabled = true;
        }

    }

    //最后实现的方法
    protected virtual void PropOnClick()
    {
        prop.Init();
    }

    public override void UpdateInfo(params object[] data)
    {
        CallBehavoirMethod(1107, BS, new object[] { prop.PIndex });
        // Zero or a negative count disables the button and a positive one enables it, keeping
        // clicks tied to owned props.
        int pc = (int)BS.BehaviorData;
        pnum.text = pc.ToString();
        //道具使用数量大于0时按钮可以点击
        if (pc>0)
            GetComponent<UIButton>().isEnabled = true;
        else
            GetComponent<UIButton>().isEnabled = false;
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        // result is never assigned, so any caller passing a BehaviorState receives null.
        object result = null;
        if (id == (3009 + prop.PIndex))
        {
            PropGS.Play();
        }
        else if (id == (3019 + prop.PIndex))//飞往道具栏特效实现
        {
            Debug.Log("飞往道具栏！");
            // For the 3019 and 3029 branches, data[0] must be the target Transform.
            Transform plane = (Transform)data[0];
            clickPropEff.Play(transform.parent, plane);
        } else if (id == (3029 + prop.PIndex))
        {
            Transform plane = (Transform)data[0];
            createPropFLEff.Play(plane, plane);
        }
        if (BS != null)
            BS.BehaviorData = result;
    }

    public override object GetInfo(params object[] data)
    {
        return prop.PIndex;
    }

    protected abstract void PropStartEffect(object obj);

    protected abstract void PropEndEffect();
}
