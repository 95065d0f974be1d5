/*
 * Builds one prop handle per PropT table row and offers every handle to every registered PropBhv,
 * each keeping only the handle it accepts. Init stores the arguments and calls OnInit. OnInit
 * proceeds only when at least four prop behaviours are registered and IsCanInit is set, and then
 * fires InitCallBack. Prop counts are refreshed right after setup, whenever UserState.AddProp
 * fires (subscribed through message 1118), and on message 5008.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PropMgr : BaseMgr
{
    private List<BaseBhv> Props;

    private ARGameState state;

    private IGetTableITemFromIndex PropT;

    private object[] dataS;

    public override void Init(params object[] data)
    {
        dataS = data;
        IsCanInit = true;
        OnInit();
    }

    protected override void InitSub(params object[] data)
    {
        if (data != null && data.Length > 0)
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null) continue;

                // TableSys supplies PropT and ARGameState supplies the state; arguments of other
                // types are skipped.
                if (GameTool.IsEqualClass(data[i], "TableSys"))
                    PropT = ((TableSys)data[i]).GetTable("PropT");
                else
                    if (GameTool.IsEqualClass(data[i], "ARGameState"))
                        state = (ARGameState)data[i];
            }

        List<IPropHandle> iph = new List<IPropHandle>();
        // PropT is read without a null check, so a TableSys must have been passed in this or an
        // earlier call.
        for (int i = 0; i < PropT.GetTableCount(); i++)
        {
            PropData pd = (PropData)PropT.GetObjFromIndex(i);
            IPropHandle iP = PropsFactory.PropFactoryMethod(true,pd);
            iph.Add(iP);
        }

        // Each handle reaches every behaviour; 5 table rows and 4 props make 20 Init calls.
        foreach (IPropHandle iPo in iph)
        {
            foreach (BaseBhv bb in Props)
            {
                bb.Init(iPo);
            }
        }
        CallBehavoirMethod(1118, null, new object[] { UserState.AddProp,new UnityEngine.Events.UnityAction<object>(RefrashProps) });
        RefrashProps(null);
    }

    public void RefrashProps(object data)
    {
        for (int i=0;i<Props.Count;i++)
        {
            Props[i].UpdateInfo(data);
        }
    }

    protected override void RegistBhv(string type, BaseBhv bhv)
    {
        if (GameTool.IsEqualBaseType(bhv, "PropBhv"))
        {
            if (Props == null)
                Props = new List<BaseBhv>();
            if (!Props.Contains(bhv))
            {
                Props.Add(bhv);
            }
        }
    }

    protected override void OnInit()
    {
        if (Props == null)
            Props = new List<BaseBhv>();
        // The threshold of four holds InitSub back until enough buttons exist to receive the
        // handles.
        if (Props.Count >= 4&&IsCanInit)
        {
            InitSub(dataS);
            if (InitCallBack!=null)
            InitCallBack();
        }
    }

    protected override void InitID()
    {
        IDs.Add((short)5008);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        object result = null;
        // data[0] is handed to every prop's UpdateInfo.
        if (id == 5008)
        {
            RefrashProps(data[0]);
        }
        if (BS != null)
            BS.BehaviorData = result;
    }
}
