/*
 * Defines numeric codes that route messages and lookups between managers, plus small state and
 * option sets. GameEnum gives each manager a block of a thousand, and the per-manager enums number
 * their members inside that block: 4001 (PropT) falls in TableManagerEnum's 4000 block, and 6101
 * falls in the server's 6100 receive range.
 */
using UnityEngine;

public enum GameEnum
{
    /// <summary>
    /// AudioManagerEnum members take implicit values from 0, so they sit inside this zero block.
    /// </summary>
    AudioManagerEnum = 0,
    UserManagerEnum = 1000,
    AnsManagerEnum = 2000,
    EFFManagerEnum = 3000,
    TableManagerEnum = 4000,
    UIManagerEnum = 5000,
    ServerManagerEnum = 6000
}

public enum AudioManagerEnum
{
    WinedAudio,
    FailedAudio,
    TiedAudio,
    WrongAudio,
    BarbetteAudio,
    RightAudio,
    AddGradeAudio
}

public enum EFFManagerEnum
{
    /// <summary>
    /// Values are explicit and not contiguous: 3019, 3029 and 3039 lie between 3009 and 3040. Code
    /// must not step through effects by incrementing.
    /// </summary>
    RightEff = 3001,
    WrongEff = 3002,
    AutoEff = 3003,
    PropAddTimerEff = 3004,
    AnsAddTimerEff = 3005,
    AnsAddCoinsEff = 3006,
    QuickAnsEff = 3007,
    AnsDelTimerEff = 3008,
    AnsGetPropEff = 3009,
    AnsGetPropFLEff = 3019,
    AnsCreatePropFLEff = 3029,
    GunShootEff = 3039,
    GunStateEff = 3049,
    RGetBuleEff = 3040,
    RGetRedEff = 3041,
    RGetRedXEff = 3042,
    RGetBuleXEff = 3043,
    RAnsWrongXEff = 3044,
    FrogEFF = 3045
}

public enum EnemyAnsDataEnum
{
    /// <summary>
    /// Starts at 1301, inside UserManagerEnum's 1000 block, and the following members count up from
    /// it.
    /// </summary>
    AddAnsCoins = 1301,
    GetAnsCoins,
    AddAnsCount,
    GetAnsCount,
    GetEnemyName,
    GetEnemyGrade,
    GetAnsRightCoins,
    GetUserID,
    GetEnemyDivision
}

public enum TabelManagerEnum
{
    PropT = 4001,
    QuestionT,
    LevelT,
    IconT,
    NewUserQT,
    ExpT
}

public enum ServerManagerEnum
{
    RecieveManagerEnum = 6100,
    RequireManagerEnum = 6200
}

public enum RecieveManagerEnum
{
    RecieveQd = 6101,
    RecieveStart,
    RecieveRight,
    RecieveNext,
    RecieveEnd,
    RecieveProp,
    RecieveInitUser
}

public enum RequireManagerEnum
{
    RequireQd = 6201,
    RequireStart,
    RequireRight,
    RequirePropUse,
    RequireNext,
    RequireEnd
}

public enum ManagerStatus
{
    /// <summary>
    /// These values reuse GameEnum's numbers but pair them with different managers, so casting
    /// between the two maps 1000 to CubeManager rather than UserManagerEnum.
    /// </summary>
    CubeManager = 1000,
    EFFManager = 2000,
    PropManager = 3000,
    UserManager = 4000
}

public enum PropType
{
    none,
    PerTimer,
    PerCoins,
    AutoAns,
    Frog
}

[SerializeField]
public enum PropState
{
    NotUse,
    Using,
    UseEnd
}

public enum EffState
{
    none,
    Barbtt,
    ClickRight,
    ClickWrong,
    ClikProp,
    UseProp,
    CreateProp,
    AutoAns
}

public enum StarState
{
    /// <summary>
    /// none is declared last but equals 0, so an unset StarState reads as none and the other
    /// members equal their star count.
    /// </summary>
    one = 1,
    two = 2,
    three = 3,
    none = 0
}

public enum GuideStep
{
    firstClick,
    movePhone,
    finishMovePhone,
    anyWhereShoot,
    finishiAnyWhereShoot,
    shootThreeTarget,
    guideFinish
}

public enum ErrorAction
{
    no,
    ReStart,
    ReLoadLevel
}

public enum ConnectStateEnum
{
    /// <summary>
    /// Connect is 0, so a default ConnectStateEnum is Connect, not None, which is 7.
    /// </summary>
    Connect,
    DisConnect,
    SignIn,
    SignOut,
    Online,
    Offline,
    Operating,
    None
}

public enum NetType
{
    NoNet,
    WIFE,
    GPRS
}

public enum ChanelEnum
{
    xiaoMi,
    qiHu360,
    baidu,
    appStore,
    huaWei,
    Tencent,
    oppo,
    jinLi,
    tapTap
}

public enum GameType
{
    NONE,
    ARCARD,
    ARVIDEO,
    STORY,
    BEARGAME
}

public enum ShareType
{
    wechatFriend,
    wechatZone
}

public enum JsonID
{
    UIJsonBuilding,
    UISetting,
    InitJson,
    JsonBuildingFace
}

public enum SceneID
{
    MainMenu,
    AR,
    Setting
}

public enum ScreenPosition
{
    UpperLeft,
    UpperMiddle,
    UpperRight,
    Left,
    Middle,
    Right,
    LowerLeft,
    LowerMiddle,
    LowerRight
}
