/// <summary>
/// 场景类型
/// </summary>
public class SceneType
{
    //欢迎屏幕
    public const string WELCOME = "Welcome";

    /// <summary>
    /// 加载界面
    /// </summary>
    public const string LOADING = "SceneLoding";

    /// <summary>
    /// 返回管理
    /// </summary>
    public const string BACK_MANAGER = "BackManager";

    //主界面
    public const string MAINUI = "Misazo_Main_effects";

    //故事
    public const string STORY = "StoryVerticalScroll";
    /// <summary>
    /// SceneLoading compares these strings with exact Equals and recognises only STORY, CARTOON and
    /// AR_VIDEO_PLAY, so this name maps to GameType.NONE there.
    /// </summary>
    public const string STORY_MANAGER = "StoryDownload";

    //卡牌
    public const string CARTOON = "AR_Misazo";
    /// <summary>
    /// CARTOON above is the name that SceneLoading maps to GameType.ARCARD, and it also serves as
    /// the PlayerPrefs key for that scene.
    /// </summary>
    public const string ARCARD_MANAGER = "ARCardDownload";

    //打熊游戏
    public const string BEAR_GAME = "BearGame";

    //AR视频播放界面

    public const string AR_VIDEO_PLAY = "Vuforia-VideoPlayback";

    /// <summary>
    /// AR_VIDEO_PLAY doubles as the PlayerPrefs key for its first visit.
    /// </summary>
    public const string VIDEO_MANAGER = "VideoDownload";

    //UI界面管理器
    public const string UI_MANAGER = "MamaManager_Misazo";

    //验证界面
    public const string MONVERIFY = "VerifyPage";


    //认领界面
    public const string AR_SCENE_MANAGE = "AR_Scene_Manage";
}
