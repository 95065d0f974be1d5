/// <summary>
/// 用户节点的方法ID（值与 UserHandle / RemotePlayerMgr 的 CallMethod 相同；刷新用户标签是 UserMgr 的 5001，对手的是 REnemyMgr 的 5002）
/// </summary>
public enum ProtocolID
{
    GetCoins = 1102,
    GetGrade = 1110,
    GetName = 1116,
    UserMgrUpdate_User = 5001,
    Coins = 1202
}
