/// <summary>
/// 用户节点的方法ID（值与 UserHandle / RemotePlayerMgr 的 CallMethod 相同）
/// </summary>
public enum ProtocolID
{
    GetCoins = 1102,
    GetGrade = 1110,
    GetName = 1116,
    UserMgrUpdate_User = 1200,
    Coins = 1202
}
