/// <summary> 
/// 游戏数据定义
/// </summary>
public class SysDefine
{
    /// <summary> 暂停帧 </summary>
    public const short StopPiTimeing = -5120;
}
