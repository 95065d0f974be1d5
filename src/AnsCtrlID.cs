/// <summary>
/// 答题系统（AnsSysHandle）的方法ID：值取自 AnsCtrlEnum 与 AnsTimeCtrl，CallMethod 把ID转回这两个枚举
/// </summary>
public enum AnsCtrlID
{
    /// <summary>
    /// Each member is a compile-time constant cast from its AnsCtrlEnum member, so both names
    /// always share one int value.
    /// </summary>
    SetFasheCallBack = (int)AnsCtrlEnum.SetFaSheCall,
    InitQuestion = (int)AnsCtrlEnum.CreateQuest,
    NextQuestion = (int)AnsCtrlEnum.Nextq,
    GetQuestion = (int)AnsCtrlEnum.GetQuest,
    SetQuestion = (int)AnsCtrlEnum.SetQuest,
    PalyerWin = (int)AnsCtrlEnum.AnsStart,
    ReAnsQD = (int)AnsCtrlEnum.AnsContinue,
    PlayerLose = (int)AnsCtrlEnum.AnsEnd,
    AnsRight = (int)AnsCtrlEnum.AnsRight,
    AnsWrong = (int)AnsCtrlEnum.AnsWrong,
    GetCurQDData = (int)AnsCtrlEnum.GetCurrentQD,
    GetqdLeftAnsCount = (int)AnsCtrlEnum.GetLeftAnsCount,
    GetQDCount = (int)AnsCtrlEnum.GetAllQDCount,
    GetAnsQD = (int)AnsCtrlEnum.GetQDIndex,
    AddCallback = (int)AnsCtrlEnum.AddCall,
    DelateCallback = (int)AnsCtrlEnum.DelCall,
    /// <summary>
    /// With no value of its own, ReLoadQDT takes DelateCallback's value plus one.
    /// </summary>
    ReLoadQDT,

    /// <summary>
    /// These members are bound to AnsTimeCtrl members, not to fixed numbers, so changing that enum
    /// changes these IDs with it.
    /// </summary>
    AddTimer = (int)AnsTimeCtrl.AddTimer,
    UpdateQdTimer = (int)AnsTimeCtrl.RemoteUpdateTimer,
    UpdateSingelTimer = (int)AnsTimeCtrl.SingleUpdateTimer,
    GetTimer = (int)AnsTimeCtrl.GetTimer,
    GetQDTimer = (int)AnsTimeCtrl.GetQDTimer,
    GetAllQDTimer = (int)AnsTimeCtrl.GetAllQDTimer
}
