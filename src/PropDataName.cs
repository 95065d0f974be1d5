/// <summary>
/// 题目数据（IData.GetValue）的属性名
/// </summary>
public static class PropDataName
{
    public const string Content = "Content";
    public const string ansCount = "ansCount";
    public const string AudioQues = "AudioQues";
    public const string AudioNormal = "AudioNormal";
    /// <summary>
    /// LocalRequireMgr reads this key as a literal string, so changing the value here does not
    /// reach that lookup.
    /// </summary>
    public const string difficulty = "difficulty";
    public const string timer = "timer";
    public const string repeatRate = "repeatRate";
}
