/*
 * An abstract base for timed props. InitBase loads config, runs the subclass InitSub, and prepares
 * a [NAME, EndUse] pair. Init spends one prop, starts it, arms the timer and stores the pair in a
 * static dictionary keyed by PropType. Update counts the timer down and calls Dispose at zero,
 * which runs EndUse only when this prop's name still owns that type's slot. InitBase must run
 * before Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public abstract class IProp : ISystem {
    protected delegate void PCallBack();
    /// <summary>
    /// Shared by all props. It holds at most one active [name, end-callback] pair per PropType.
    /// </summary>
    private static Dictionary<PropType, System.Collections.ArrayList> PRelease = new Dictionary<PropType, System.Collections.ArrayList>();

    /// <summary>
    /// 道具数量
    /// </summary>
    public int PropNum { get; protected set; }

    public int PIndex;
    protected float Timer;
    protected float MaxTimer;
    protected PropType PType;

    private System.Collections.ArrayList array;

    public double PValue { get; protected set; }
    public bool IsSingle { get; protected set; }
    public bool IsRemote { get; protected set; }

    public float timerPer
    {
        get
        {
            // Example: Timer 10 with MaxTimer 20 gives 0.5 of the effect remaining.
            return Timer / MaxTimer;
        }
    }
    public void InitBase(System.Object data)
    {
        PropData pdata = (PropData)data;
        NAME = pdata.Name;
        PropNum = 0;
        PIndex = pdata.SerialNum;
        PValue = pdata.ConfigValue;
        IsSingle = pdata.IsSingle;
        IsRemote = pdata.IsRemote;
        // InitSub runs before the pair is built, so subclasses can set PType, MaxTimer and statics
        // first.
        InitSub();

        array = new System.Collections.ArrayList();
        array.Add(NAME);
        // The delegate is bound to this instance, so whoever reads the slot ends this instance's
        // effect.
        PCallBack call = EndUse;
        array.Add(call);
    }
    /// <summary>
    /// 使用道具
    /// </summary>
    public override void Init()
    {
        if (PropNum > 0)
        {
            PropNum--;
            StartUse();
            // Timer is set after StartUse. A MaxTimer of 0 leaves the timer unarmed, so Update
            // never reaches Dispose.
            Timer = MaxTimer;
            lock (PRelease)
            {
                // This replaces any pair another prop of the same PType left there, without
                // calling that prop's EndUse.
                PRelease[PType] = array;
            }
        }
    }
    public override void Update( )
    {
        if (Timer > 0)
        {
            Timer -= Time.deltaTime;

            if (Timer <= 0)
            {
                Dispose();
            }
        }
    }
    protected abstract void InitSub();
    protected abstract void StartUse()  ;
    protected abstract void EndUse()  ;
    public override void Dispose()
    {
        Timer = 0;
        lock (PRelease)
        {
            System.Collections.ArrayList arry;
            PRelease.TryGetValue(PType, out arry);
            if (arry == null)
            {
                return;
            }
            if (arry.Count != 2)
            {
                return;
            }
            string name = (string)arry[0];
            PCallBack call = (PCallBack)arry[1];
            // If a different-named prop took the slot, this prop's expiry leaves the other's
            // effect running.
            if (name == NAME)
            {
                GameFacade.Instance.dispatchEvent("PaoTaState", 0);
                call();
                // Clearing the slot makes later Dispose calls for this type return early.
                PRelease[PType] = null;
            }
        }
    }
    public void AddProp()
    {
        PropNum++;
    }
    public void InitPropNum(int num)
    {
        PropNum = num;
    }
}
