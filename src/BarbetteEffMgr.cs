/*
 * Fans game events out to two groups of effect behaviours: click effects (ClickEffBhv and the
 * three Sd variants) and level-state effects (the three State variants). Behaviours that register
 * before InitSub runs are queued and initialised with the same data once it does, and later ones
 * are initialised at once. After init, every prop-state change on the ARGameState is pushed to the
 * state effects. UpdateInfo and method 3039 feed the click effects, and method 3049 feeds the
 * state effects.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarbetteEffMgr : BaseMgr
{
    private List<BaseBhv> InitObjs = new List<BaseBhv>();//初始化失败的个体列表
    private ARGameState arState;
    private List<BaseBhv> clickEffs;//点击状态下统一接收数据的effbehavior
    private List<BaseBhv> stateEffs;//关卡状态下统一接收数据的effbehavior
    private bool m_isInit = false;
    private object m_data;
    /// <summary>
    /// Takes the ARGameState from the data by class name; if several match, the last one wins.
    /// </summary>
    protected override void InitSub(params object[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] == null) continue;
            if (GameTool.IsEqualClass(data[i], "ARGameState"))
            {
                this.arState = (ARGameState)data[i];
            }
        }
        if (this.clickEffs == null)
        {
            this.clickEffs = new List<BaseBhv>();
        }
        if (this.stateEffs == null)
        {
            this.stateEffs = new List<BaseBhv>();
        }
        // The whole argument array is kept so RegistBhv can cast it back and initialise late
        // registrants with identical data.
        this.m_data = data;
        this.m_isInit = true;
        for (int i = 0; i < this.InitObjs.Count; i++)
        {
            this.InitObjs[i].Init(data);
        }
        this.InitObjs.Clear();
        this.arState.AddPropCallback(this._StateEff);
    }

    public override void UpdateInfo(params object[] data)
    {
        for (int i = 0; i < this.clickEffs.Count; i++)
        {
            this.clickEffs[i].UpdateInfo(data);
        }
    }
    /// <summary>
    /// Ignores the callback argument and reads the prop list fresh from arState, passing it as a
    /// single argument to each state effect.
    /// </summary>
    private void _StateEff(object _data)
    {
        List<int> list = arState.GetPropState();
        for (int i = 0; i < this.stateEffs.Count; i++)
        {
            this.stateEffs[i].UpdateInfo(list);
        }
    }
    /// <summary>
    /// The lists are created here too because registration can happen before InitSub. Types other
    /// than the seven listed names are ignored. A behaviour already in its list is not added twice,
    /// but it is still initialised or queued again.
    /// </summary>
    protected override void RegistBhv(string type, BaseBhv bhv)
    {
        if (this.clickEffs == null)
        {
            this.clickEffs = new List<BaseBhv>();
        }
        if (this.stateEffs == null)
        {
            this.stateEffs = new List<BaseBhv>();
        }
        switch (type)
        {
            case "ClickEffBhv":
            case "LSdEffBhv":
            case "HSdEffBhv":
            case "YSdEffBhv":
                if (!this.clickEffs.Contains(bhv))
                {
                    this.clickEffs.Add(bhv);
                }
                if (this.m_isInit)
                {
                    bhv.Init((object[])m_data);
                }
                else
                {
                    this.InitObjs.Add(bhv);
                }
                break;
            case "LStateBhv":
            case "HStateBhv":
            case "YStateBhv":
                if (!this.stateEffs.Contains(bhv))
                {
                    this.stateEffs.Add(bhv);
                }
                if (this.m_isInit)
                {
                    bhv.Init((object[])m_data);
                }
                else
                {
                    this.InitObjs.Add(bhv);
                }
                break;
        }
    }

    protected override void InitID()
    {
        this.IDs.Add(3039);
        this.IDs.Add(3049);
    }

    /// <summary>
    /// Each ID hands the current prop-state list to one group; the BehaviorState, if given, always
    /// gets null back.
    /// </summary>
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        object callbackData = null;
        switch (id)
        {
            case 3039:
                for (int i = 0; i < this.clickEffs.Count; i++)
                {
                    this.clickEffs[i].UpdateInfo(this.arState.GetPropState());
                }
                break;
            case 3049:
                for (int i = 0; i < this.stateEffs.Count; i++)
                {
                    this.stateEffs[i].UpdateInfo(this.arState.GetPropState());
                }
                break;
        }
        if (BS != null)
        {
            BS.BehaviorData = callbackData;
        }
    }
}
