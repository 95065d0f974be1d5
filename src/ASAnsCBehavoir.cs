/// <summary>
/// 题目进度点的状态（ASAnsCUIBehavoir.SetState）
/// </summary>
public enum ASAnsCBehavoir
{
    noAns = 0,
    OnAns = 1,
    Ans = 2
}
