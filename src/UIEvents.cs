/// <summary>
/// 界面事件的全局开关
/// </summary>
public class UIEvents
{
    /// <summary>
    /// 推送广告每次启动只显示一次
    /// </summary>
    public static bool showAdvert = true;
}
