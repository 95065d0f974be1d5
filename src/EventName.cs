using UnityEngine;

public class EventName
{
    /// <summary>
    /// 播放叫声（Modelmanage 收）
    /// </summary>
    public const string RESOURCE_PLAY_SHOUT = "RESOURCE_PLAY_SHOUT";
    public const string SETIMAGE = "SetImage";
    public const string FINISHONECANVAS = "FinishOnCanvas";
    /// <summary>
    /// 显示当前问题内容
    /// </summary>
    public const string SHOWQUESTIONINFO = "ShowQuestionInfo";
    public const string TIMINGACTIVE = "TimingActive";
    public const string TIMING = "Timing";
    public const string SHOWNAMEINFO = "ShowNameInfo";
    public const string SHOWTIMEINFO = "ShowTimeInfo";
    public const string SHOWCOINSINFO = "ShowCoinsInfo";
    public const string SHOWGRADEINFO = "ShoWGradeInfo";
    //显示经验
    public const string SHOWEMPIRITICALINFO = "ShowEmpiriticalInfo";
    /// <summary>
    /// 键盘图标激活状态
    /// </summary>
    public const string ICONBTNACTIVE = "IconBtnActive";
    /// <summary>
    /// 答案结束
    /// </summary>
    public const string ANSEND = "AnsEnd";
    /// <summary>
    /// 跳转上一个场景
    /// </summary>
    public const string LOADLASTSCENE = "LoadLastScene";
    /// <summary>
    /// 跳转指定场景
    /// </summary>
    public const string LOADSCENE = "LoadScene";
    public const string ADDGRADE = "ADDGRADE";
    /// <summary>
    /// 添加等级增加事件
    /// </summary>
    public const string ADDGRADEEVENT = "AddGradeEvent";
    /// <summary>
    /// 初始化题目
    /// </summary>
    public const string INITANSWERSYS = "InitAnswerSys";
    /// <summary>
    /// 继续回答问题
    /// </summary>
    public const string CONTINUEANS = "ContinueAns";
    /// <summary>
    /// 清空答案
    /// </summary>
    public const string CLEARANSICONS = "ClearAnsIcons";
    /// <summary>
    /// 添加金币
    /// </summary>
    public const string ADDCOINS = "AddCoins";
    /// <summary>
    /// 游戏结束
    /// </summary>
    public const string DISPOSE = "Dispose";
    public const string REFRASHPROPS = "ReafrashProp";
    /// <summary>
    ///  显示当前问题信息
    /// </summary>
    public const string SHOWCURRENTQUESTION = "CurrentQuestionInfo";
    public const string UPDATEFASHEPOSITION = "UpdateFashePosition";
    /// <summary>
    /// 掉落图标事件
    /// </summary>
    public const string FASHEICON = "FasheIcon";
    /// <summary>
    /// 炮塔状态信息
    /// </summary>
    public const string PAOTAState= "PaoTaState";
    public const string PAOTAEFFECT= "PaotAEffect";
    /// <summary>
    /// 增加金币，在答对题目时 输入参数 1， 2
    /// </summary>
    public const string ADDCOINSEVENT = "AddCoinsEvent";
    /// <summary>
    /// 出现正确答案图标碰撞事件
    /// </summary>
    public const string HITBOXEVENT = "hitboxevent";
    /// <summary>
    /// 时间到警告
    /// </summary>
    public const string TIMEWARN = "TimeWarn";
    /// <summary>
    /// 道具特效完成
    /// </summary>
    public const string PROPFLY = "PropFly";
    /// <summary>
    /// 炮塔得到道具增加能力
    /// </summary>
    public const string GETPROPEFF = "GetPropEff";
    /// <summary>
    /// 道具增加时间
    /// </summary>
    public const string UPROPADDTIME = "UPropAddTime";
    /// <summary>
    /// 道具：自动回答
    /// </summary>
    public const string UPROPAUTOANS = "UPropAUTOaNS";
    /// <summary>
    /// 自动答题的时刻 1 为为答题前 2 为答题后 3 为开始自动答题
    /// </summary>
    public const string AUTOANSEFF = "AutoAnsEff";
    /// <summary>
    /// 自动回答
    /// </summary>
    public const string AUTOANSQD = "AutoAnsQD";
    public const string REWARDEFF = "ReawardEff";
}
