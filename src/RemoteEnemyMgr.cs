/*
 * Represents the opponent in a remote match. The constructor builds an OtherUser from four
 * positional arguments and copies its rank row from the RankT table into segmentBody. AnsRight
 * records the reported score and count and fires call 5002, and CallMethod answers queries 1302 to
 * 1309 by writing into the caller's BehaviorState. AnsInit resets the counters; wrong answers,
 * props and the other round hooks do nothing.
 */
using UnityEngine;

public class RemoteEnemyMgr : UserGameHandle
{
    #region field
    private OtherUser EnemyUser;
    private AnsGameData ansGameData;

    private SegmentBodyData segmentBody;

    private ITableHandle divisionT;
    #endregion
    #region 构造方法和识别系统回调函数
    /// <summary>
    /// 构造方法
    /// </summary>
    public RemoteEnemyMgr(params object[] data)
    {
        divisionT = FindSisterManager.Instance.tableSystem.GetTable("RankT");
        EnemyUser = new OtherUser(); 
        // data must hold id, name, grade and division in that order, typed int, string, int, int;
        // a wrong type or a shorter array throws.
        EnemyUser.UserId = (int)data[0];
        EnemyUser.UserName = (string)data[1];
        EnemyUser.UserGrade = (int)data[2];
        EnemyUser.UserDivision = (int)data[3];
        ansGameData = new AnsGameData();
        InitID();
        Debug.Log("Enmey初始化！");
        // A division outside 1 to count-1 is replaced by a random one in that range, since integer
        // Random.Range excludes the upper bound; with 10 rows, 0 or 10 becomes a value from 1 to
        // 9.
        if(EnemyUser.UserDivision <= 0 || EnemyUser.UserDivision >= ((IGetTableITemCount)divisionT).GetTableCount())
        {
            EnemyUser.UserDivision = Random.Range(1,((IGetTableITemCount)divisionT).GetTableCount());
        }
        RankData segData = (RankData)divisionT.GetObjFromKey((EnemyUser.UserDivision).ToString());
        segmentBody.SegmentGrade = segData.RankGrade;
        segmentBody.SegmentAllStarNum = segData.RankAllStarNum;
        segmentBody.SegmentName = segData.RankName;
        segmentBody.SegmentStarNum = segData.RankStarNum;
    }
    /// <summary>
    /// 识别系统回调函数
    /// </summary>
    /// <param name="data">答题分数</param>
    public override void AnsRight(object data)
    {
        // The reported value replaces the coin total rather than adding to it, while the answer
        // count increments.
        ansGameData.AnsCoins = (int)data;
        ansGameData.AnsCount++;
        CallBehavoirMethod(5002);
    }
    /// <summary>
    /// 识别系统回调函数
    /// </summary>
    public override void AnsWrong()
    {
        //do nonthing
    }
    /// <summary>
    /// 空方法
    /// </summary>
    public override void UserProp(int qindex)
    {
        //do nonthing
    }
    #endregion
    #region 方法
    /// <summary>
    /// 获得回答个数
    /// </summary>
    public override int GetAnsCount()
    {
        return ansGameData.AnsCount;
    }
    /// <summary>
    /// 获得回答分数
    /// </summary>
    public override int GetAnsCoins()
    {
        return ansGameData.AnsCoins;
    }
    protected override void InitID()
    {
        // Each id added here has a matching case in CallMethod.
        IDs.Add(1302);
        IDs.Add(1304);
        IDs.Add(1305);
        IDs.Add(1307);
        IDs.Add(1306);
        IDs.Add(1308);
        IDs.Add(1309);
    }
    /// <summary>
    /// 执行存储过程方法
    /// </summary>
    /// <param name="id">存储过程方法ID</param>
    /// <param name="BS">外部行为状态</param>
    /// <param name="data">数据</param>
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        // Ids without a case leave result null, so a passed BehaviorState is set to null.
        object result = null;
        switch (id)
        {
            case 1302:
            result = GetAnsCoins();
            break;
            case 1304:
            result = GetAnsCount();
            break;
            case 1305:
            result = EnemyUser.UserName;
            break;
            case 1307:
            result = GetRightCoins();
            break;
            case 1306:
            result = EnemyUser.UserGrade;
            break;
            case 1308:
            result = EnemyUser.UserId;
            break;
            case 1309:
            result = segmentBody;
            break;
        }
        if (BS != null)
            BS.BehaviorData = result;
    }
    #endregion
    #region 行为
    /// <summary>
    /// 初始化算法
    /// </summary>
    public override void AnsInit()
    {
        ansGameData.AnsCoins = 0;
        ansGameData.AnsCount = 0;
    }

    /// <summary>
    /// 答题开始
    /// </summary>
    public override void AnsStart()
    {

    }

    /// <summary>
    /// 答题阶段结束
    /// </summary>
    public override void AnsthisqdEnd()
    {

    }

    /// <summary>
    /// 答题结束
    /// </summary>
    /// <param name="aes"></param>
    public override void AnsEnd(AnsEndState aes)
    {

    }

    public override void m_Update()
    {

    }

    /// <summary>
    /// 资源回收
    /// </summary>
    public override void Dispose()
    {

    }

    /// <summary>
    /// 获得敌人分数
    /// </summary>
    public override int GetRightCoins()
    {
        // Adds AICoinsPercent scaled by 10 and truncated; 0.35 adds 3, so 12 coins report 15.
        return ansGameData.AnsCoins + (int)(AnsConfig.ansConfig.AICoinsPercent * 10);
    }
    #endregion
}
