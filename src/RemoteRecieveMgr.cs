/*
 * Receives match events and fans them out to the recognition system, the local player and the
 * remote enemy. CallMethod maps ids 6101 to 6107 to the handler methods. InitUser must run before
 * SetQuestion, since it creates the Enemy. SetQuestion parses the question JSON and sets
 * IsPlayingGame, which every later event checks, and AnsEnd clears it so an end is handled once.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
public class RemoteRecieveMgr : NotUIBehavior, IReceiveInfoHandle
{
    #region 字段
    
    private AnsSysHandle ansSys;
    private UserGameHandle Player;
    private UserGameHandle Enemy;
    private bool IsPlayingGame;
    #endregion
    #region 构造方法
    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="ansSys"></param>
    public RemoteRecieveMgr(AnsSysHandle ansSys)
    {
        // The player is created and linked as a child here, and wrong answers from ansSys go
        // straight to it; the enemy waits for InitUser.
        Player = new RemotePlayerMgr();
        Player.RegistorParent(this);
        this.RegistorChild(Player);
        this.ansSys = ansSys;//获得识别对象  
        ansSys.AddCallback(AnsStaus.AnsWrong, (obj) => {
            Player.AnsWrong();
        });
        InitID();
    }
    #endregion
    #region 重写接口
    public void SetQuestion(params object[] data)
    {
        string getqds = (string)data[0];
        Debug.Log("服务器返回的数据：" + getqds);
        // The string must be JSON that LitJson maps onto RqQdBehaviorState's qds and FlyTimer
        // fields.
        RqQdBehaviorState rqqd = JsonMapper.ToObject<RqQdBehaviorState>(getqds);
        List<string> qds = new List<string>(rqqd.qds);
        ansSys.SetQuestion(qds);  //设置题并且播放视频
        CallBehavoirMethod(2200, null, rqqd.FlyTimer);
        Player.AnsInit();
        Enemy.AnsInit();
        IsPlayingGame = true;
    }
    public void AnsStart(params object[] data)
    {
        if (!IsPlayingGame) return;
        ansSys.AnsCtrlHandle(AnsCtrlEnum.AnsStart, null);//开启识别系统
        Player.AnsStart();
        Enemy.AnsStart();
    }
    public void AnsRight(params object[] data)
    {
        if (!IsPlayingGame) return;
        int id = (int)data[0];
        // data[1] arrives as a boxed int and is unboxed before narrowing to short, since unboxing
        // straight to short would throw.
        short qindex = (short)(int)data[1];
        int rightNum = (int)data[2];
        // Existence is checked before ResAnsCube runs, so the player branch uses the state from
        // before that call.
        bool isExitcube = ARFacade.Instance.AnsIsExist(qindex);
        ARFacade.Instance.ResAnsCube(qindex, GameData.Player.id == id);

            // An id other than the local player's counts for the enemy unconditionally; the local
            // player scores only if the answer was still present.
            if (GameData.Player.id != id)
            {
                Enemy.AnsRight(rightNum);//发送信息给敌人
                ansSys.AnsRight();
            }
        else
        {
            if (isExitcube)
            {
                //正确的刷新判断结果
                Player.AnsRight(rightNum);  //发送信息给玩家
                ansSys.AnsRight();
            }
        }
    }
    public void AnsNext(params object[] data)
    {
        if (!IsPlayingGame) return;
        Enemy.AnsthisqdEnd();
        Player.AnsthisqdEnd();
        ansSys.NextQuestion(null);
    }
    public void AnsEnd(params object[] data)
    {
        if (!IsPlayingGame) return;
        IsPlayingGame = false;
        AnsEndState aes = AnsEndState.None;
        bool bl = false;
        // A first argument of type Boolean set to true forces a win; otherwise coins decide, so 12
        // against 9 wins and 9 against 9 ties.
        if (data != null && data.Length > 0 && data[0].GetType().Name == "Boolean")
        {
            bl = (bool)data[0];
        }
        if (bl)
        {
            aes = AnsEndState.Wined;
        }
        else if (Player.GetAnsCoins() > Enemy.GetAnsCoins())
        {
            aes = AnsEndState.Wined;
        }
        else if (Player.GetAnsCoins() < Enemy.GetAnsCoins())
        {
            aes = AnsEndState.Failed;
        }
        else
        {
            aes = AnsEndState.Tied;
        }
        Debug.Log("接收到结束命令!");
        // The recognition system is stopped before the enemy and player get the result.
        ansSys.AnsCtrlHandle(AnsCtrlEnum.AnsEnd,null, true );//关闭识别系统
        Enemy.AnsEnd(aes);
        Player.AnsEnd(aes);
    }
    public void PropEffect(params object[] data)
    {
        if (!IsPlayingGame) return;
        int id = (int)data[0];
        // Only prop events from another player trigger call 3045.
        if (GameData.Player.id != id)
        {
            CallBehavoirMethod(3045);
        }
    }
    public void Dispose()
    {
        Enemy = null;
        Player = null;
        IsPlayingGame = false;
    }
    #endregion
    #region 重写基类
    protected override void InitID()
    {
        IDs.Add(6101);
        IDs.Add(6103);
        IDs.Add(6102);
        IDs.Add(6104);
        IDs.Add(6106);
        IDs.Add(6105);
        IDs.Add(6107);
    }
    /// <summary>
    /// 执行存储过程方法
    /// </summary>
    /// <param name="id">存储过程方法ID</param>
    /// <param name="BS">外部行为状态</param>
    /// <param name="data">数据</param>
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        switch (id)
        {
            case 6101:
                // Unlike 6103 and 6107, which pass the whole array, these handlers receive only
                // data[0], wrapped as a new single-element array.
                SetQuestion(data[0]);//收到题库
                break;
            case 6103:
                AnsRight(data);//答对了
                break;
            case 6102:
                AnsStart();//开始
                break;
            case 6104:
                AnsNext(data[0]);
                break;
            case 6106:
                PropEffect(data[0]);
                break;
            case 6105:
                AnsEnd(data[0]);
                break;
            case 6107:
                InitUser(data);
                break;
        }
    }
    #endregion

    #region 方法
    /// <summary>
    /// 初始化用户
    /// </summary>
    public void InitUser(params object[] data)
    {
        // Call -5120 fires before the enemy is created, and calls 5001 and 5002 fire after it is
        // linked.
        CallBehavoirMethod(-5120);
        Enemy = new RemoteEnemyMgr(data);
        Enemy.RegistorParent(this);
        this.RegistorChild(Enemy);
        CallBehavoirMethod(5001);
        CallBehavoirMethod(5002);
    }
    #endregion
}
