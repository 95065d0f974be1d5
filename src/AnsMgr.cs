/*
 * Connects the answering behaviors to a shared answer system and to the AR facade. RegistBhv
 * stores each behavior under its type-name key. InitSub then finds the ARGameState and the
 * AnsSysHandle among its arguments and makes the answer system its child. It initializes each
 * behavior: most with the answer system, the touch behavior with the raw arguments and the timer
 * with the game state. Last, it registers with ARFacade and subscribes to the end-of-question and
 * next-question callbacks. All seven behavior properties must be registered before InitSub runs.
 */
using UnityEngine;
using System.Collections.Generic;
public class AnsMgr : BaseMgr
{
    protected BaseBhv AddBhv { get; set; }
    protected BaseBhv FailedBhv { get; set; }
    protected BaseBhv WinBhv { get; set; }
    protected BaseBhv StartBhv { get; set; }
    protected BaseBhv UpTime { get; set; }
    protected AnsSysHandle ansSys;
    protected BaseBhv AnsTouch { get; set; }
    protected BaseBhv AnsInfo { get; set; }

    protected override void InitSub(params object[] data)
    {
        ARGameState args = null;
        // Null entries are skipped, and a later match replaces an earlier one. If no AnsSysHandle
        // is passed, ansSys keeps its earlier value, which must not be null.
        if (data != null)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null)
                    continue;
                if (GameTool.IsEqualBaseType(data[i], "ARGameState"))
                {
                    args = (ARGameState)data[i];
                }
                
               
                if (GameTool.IsEqualBaseType(data[i], "AnsSysHandle"))
                {
                    this.ansSys = (AnsSysHandle)data[i];
                }
            }
           
        }

        ansSys.RegistorParent(this);
        RegistorChild(ansSys);
        AnsConfig ansconfig = new AnsConfig();
        
        // Calls id 1117 with true when the current question ends.
        ansSys.AddCallback(AnsStaus.Endthisqd, (obj) =>
        {
            CallBehavoirMethod(1117, null, true);
        });

        AnsInfo.Init(ansSys);
        StartBhv.Init(ansSys);
        FailedBhv.Init(ansSys);
        AddBhv.Init(ansSys);
        WinBhv.Init(ansSys);
        AnsTouch.Init(data);
        // args is still null here if no ARGameState was passed.
        UpTime.Init(args);
        enabled = true;
        ARFacade.Instance.Register(this);

        // The next-question payload goes to StartBhv as a single argument, which its UpdateInfo
        // reads as data[0].
        ansSys.AddCallback(AnsStaus.Nextqd, (obj) =>
        {
            StartBhv.UpdateInfo(obj);
        });
    }

    /// <summary>
    /// Unknown keys are ignored, and a repeated key replaces the earlier behavior. The key
    /// BarbetteBhv fills AnsInfo and the key TouchMgr fills AnsTouch.
    /// </summary>
    protected override void RegistBhv(string type, BaseBhv bhv)
    {
        switch (type)
        {
            case "AddBhv":
                AddBhv = bhv;
                break;
            case "AnStBhv":
                StartBhv = bhv;
                break;
            case "FailedBhv":
                FailedBhv = bhv;
                break;
            case "UpTimerBhv":
                UpTime = bhv;
                break;
            case "WinBhv":
                WinBhv = bhv;
                break;
            case "BarbetteBhv":
                AnsInfo = bhv;
                break;
            case "TouchMgr":
                AnsTouch = bhv;
                break;
        }
    }

    protected override void InitID()
    {
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
    }

    public bool IsANS(string _icon)
    {
        return ansSys.IsAns(_icon);
    }
    static Dictionary<string, int> aco;
}
