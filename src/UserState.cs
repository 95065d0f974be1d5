/// <summary>
/// UserHandle 回调的种类，值就是 RunCallback 的序号
/// </summary>
public enum UserState
{
    AddCoins,
    AddExp,
    AddProp,
    AddGrade,
    SetActLIndex
}
