/*
 * Falls back to a simulated opponent when matching takes too long. Once Match.Instance.timer
 * exceeds AIMatchTime and timing is not paused, it clears iSpiP, sends operation 9 with the player
 * id and pauses itself. It then picks a random SimulationUserT row, initialises the AI user from
 * it, starts the wait screen and requests the duel.
 */
using UnityEngine;
using System;

public class RemoteConnectAI : BaseBhv
{

    private bool IsPause;

    //模拟用户表
    private ITableHandle SimulationUserT;

    public int AIMatchTime = 15;

    void OnEnable()
    {
        IsPause = false;
    }

    void Start()
    {
        Init();
    }

    //暂停扒杀功能
    public void StopTiming()
    {
        IsPause = true;
    }

    void Update()
    {
        if (!IsPause && Match.Instance.timer > (AIMatchTime))
        {
            //求认断线
            ServiceManager.Instance.iSpiP = false;
            Singleton<PhotonManager>.Instance.Request(1, 9, new object[] { GameData.Player.id });

            // Pausing here stops this branch from firing again on the next frame.
            StopTiming();

            SimulationUserData sud = null;
            // The integer Random.Range excludes its upper bound, giving indexes 0 to count-1, and
            // a null row just triggers another draw.
            while (sud == null)
            {
                sud = (SimulationUserData)SimulationUserT.GetObjFromIndex(UnityEngine.Random.Range(0, SimulationUserT.GetTableCount()));
            }
            //初始化AI
            ServiceManager.Instance.InitUser(new object[] { sud.id, sud.UserName, sud.level, sud.division });

            Match.Instance.WaitStart(sud.UserName, sud.level);

            //决斗
            RemoteRequireMgr.Instance.RequireQDs();
        }
    }

    protected override void InitSub(params object[] data)
    {
        SimulationUserT = GameMgr.Instacne.tableSys.GetTable("SimulationUserT");
    }


    protected override void InitID()
    {
        // Message -5120 lets other behaviours pause the fallback, and OnEnable clears the pause.
        IDs.Add((short)(-5120));
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        if (id == -5120)
        {
            StopTiming();
        }
    }
}
