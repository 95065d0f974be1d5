/*
 * Base class for timed props. The constructor copies PropData, InitBase lets a subclass set type
 * and duration, and Init adds the duration to Timer and then, under a lock, either starts the
 * handle or queues it. Player and enemy handles keep separate static tables that hold, per
 * PropType, the running handle and a map from PIndex to queued UseProp callbacks. Update counts
 * the running handle down, and at zero Dispose hands the slot to the lowest queued PIndex or, with
 * nothing queued, ends the handle. Subclasses apply effects in StartU and undo them in EndU.
 */
using UnityEngine;

using UnityEngine.Events;
using System;
using System.Collections.Generic;

public abstract class IPropHandle : NotUIBehavior
{
    /// <summary>
    /// Duration in seconds that Init adds to Timer.
    /// </summary>
    protected float MaxTimer;
    protected PropType PType;
    UnityAction endcall;
    /// <summary>
    /// False while paused or ended; Update does nothing until UseProp sets it.
    /// </summary>
    bool IsUsing;
    protected bool IsPlayer = true;
    public UnityAction<object> Start;    
    public UnityAction End;

    protected abstract void InitSub(params object[] data);

    public IPropHandle(bool isp, PropData data)
    {
        PropData m_data = data;
        this.PName = m_data.Name;
        this.PIndex = m_data.SerialNum;
        this.PValue = m_data.ConfigValue;
        this.IsSingle = m_data.IsSingle;
        this.IsRemote = m_data.IsRemote;
        this.endcall = EndUse;
        IsPlayer = isp;
    }
    //属性来自数据库数据
    #region variables
    public int PIndex { get; private set; }
    public string PName { get; private set; }
    public double PValue { get; private set; }
    public bool IsSingle { get; protected set; }//所有的道具都必须是可单使用的，不能说一局游戏内用3次
    public bool IsRemote{ get; protected set;}//是否是纯单机使用的道具,true_离线
    /// <summary>
    /// This is float division, so with MaxTimer 0 it yields NaN or infinity rather than throwing.
    /// </summary>
    public float timerPer { get { return Timer / MaxTimer; } }
    public float Timer { get; protected set; }

    /// <summary>
    /// Inner maps are keyed by PIndex, so a later queued handle with the same PIndex replaces the
    /// earlier callback.
    /// </summary>
    static Dictionary<PropType, Dictionary<int, UnityAction>> PRelease = new Dictionary<PropType, Dictionary<int, UnityAction>>();
    static Dictionary<PropType, IPropHandle> PCurrentProp = new Dictionary<PropType, IPropHandle>();
    static Dictionary<PropType, Dictionary<int, UnityAction>> ERelease = new Dictionary<PropType, Dictionary<int, UnityAction>>();
    static Dictionary<PropType, IPropHandle> ECurrentProp = new Dictionary<PropType, IPropHandle>();

    #endregion
    /// <summary>
    /// 执行道具行为
    /// </summary>
    /// <param name="data">传参</param>
    public void InitBase(params object[] data)
    {
        InitSub(data);
    }
    /// <summary>
    /// 初始化方法负责异常道具的分类应用
    /// </summary>
    public virtual void Init()
    {
        // Adds rather than sets, so calling Init twice on one handle doubles its remaining time.
        Timer += MaxTimer;
        if (IsPlayer)
        {
            lock (PRelease)
            {
                mInit(true);
            }
        }
        else
        {
            lock (ERelease)
            {
                mInit(false);
            }
        }

    }
    protected virtual void mInit(bool isp)
    {
        Dictionary<PropType, Dictionary<int, UnityAction>> PrpDict;
        Dictionary<PropType, IPropHandle> CPDict;
        if (isp)
        {
            PrpDict = PRelease;
            CPDict = PCurrentProp;
        }
        else
        {
            PrpDict = ERelease;
            CPDict = ECurrentProp;
        }
        Dictionary<int, UnityAction> idict;
        if (PrpDict.ContainsKey(PType))
        {
            idict = PrpDict[PType];
        }
        else
        {
            idict = new Dictionary<int, UnityAction>();
        }
        if (CPDict.ContainsKey(PType) && CPDict[PType] != null)
        {
            // Lower PIndex wins. With PIndex 4 running and this handle at 2, the 4 is paused with
            // its Timer kept and queued under key 4, and this one starts.
            if (PIndex < CPDict[PType].PIndex)
            {
                CPDict[PType].Pause();                
                idict[CPDict[PType].PIndex] = CPDict[PType].UseProp;
                UseProp();
            }
            else if (PIndex > CPDict[PType].PIndex)
            {                
                // With an equal PIndex this handle is neither started nor queued.
                idict[PIndex] = UseProp;
            }
        }
        else
        {
            UseProp();
        }
        // Stores the map even when nothing was queued, so mDispose finds the type key after any
        // Init.
        PrpDict[PType] = idict;
    }
    //如果道具不是可叠加的，所有要单独处理，影响值变化只发生在单独使用上，重计时，重启用最后通知的道具使用（
    public virtual void Update()
    {
        if (!IsUsing)
        {
            return;
        }
        // A handle whose Timer starts at 0 or below never reaches Dispose from here.
        if (Timer > 0)
        {
            Timer -= Time.deltaTime;
            if (Timer <= 0)
            {
                Dispose();
            }
        }

    }

    public virtual void Dispose()
    {
        Timer = 0;        
        if (IsPlayer)
        {
            lock (PRelease)
            {
                mDispose(true);
            }
        }
        else
        {
            lock (ERelease)
            {
                mDispose(false);
            }
        }
    }
    protected virtual void mDispose(bool isp)
    {
        Dictionary<PropType, Dictionary<int, UnityAction>> PrpDict;
        Dictionary<PropType, IPropHandle> CPDict;
        if (isp)
        {
            PrpDict = PRelease;
            CPDict = PCurrentProp;
        }
        else
        {
            PrpDict = ERelease;
            CPDict = ECurrentProp;
        }
        if (PrpDict.ContainsKey(PType))
        {
            Dictionary<int, UnityAction> idict = PrpDict[PType];
            if (idict.Count == 0)
            {
                // Nothing is waiting, so the slot is cleared and this handle's EndU and End run.
                CPDict[PType] = null;
                EndUse();
                return;
            }
            List<int> sortlist = new System.Collections.Generic.List<int>(idict.Keys);
            sortlist.Sort(delegate(int x, int y)
            {
                return x.CompareTo(y);
            });

            // The lowest queued PIndex resumes through UseProp, which makes it current and runs
            // its StartU; this handle's EndU is not called on this path.
            idict[sortlist[0]]();
            idict.Remove(sortlist[0]);
            PrpDict[PType] = idict;
            return;
        }
        else
        {
            //当前没有道具要使用道具
        }
    }


    /// <summary>
    /// 暂停方式调用
    /// </summary>
    public void Pause()
    {
        this.IsUsing = false;
    }
    /// <summary>
    /// 暂停方式使用
    /// </summary>
    public void UseProp()
    {
        (IsPlayer ? PCurrentProp : ECurrentProp)[PType] = this;
        Debug.Log("使用道具！" + PName + Timer);
        StartUse();
    }

    void StartUse()
    {
        IsUsing = true;
        StartU();
        if (Start != null)
        {
            // Subscribers receive PValue boxed as object.
            Start(PValue);
        }

    }
    protected virtual void StartU()
    {

    }
    protected virtual void EndU()
    {

    }

    void EndUse()
    {
        IsUsing = false;
        EndU();
        if (End != null)
        {
            End();
        }
    }
    
    #region 殊事处理
    protected override void InitID()
    {
    }
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        
    }
    #endregion
}
