/*
 * Codes, states and callback interfaces for a question-and-answer component. AnsManagerEnum spaces
 * its groups 100 apart, and AnsCtrlEnum and AnsEndState are numbered inside the 2000 and 2300
 * ranges. The interfaces pair adding and removing callbacks per AnsStaus value, and set creation
 * of questions and icons apart from setting them.
 */
using UnityEngine;

public enum AnsManagerEnum
{
    AnsCtrlEnum=2000,

    AnsTimeCtrl=2100,

    SetFlyTimer=2200,

    AnsEndState=2300

}

public enum AnsCtrlEnum
{
    /// <summary>
    /// Later members count up by one, so CreateQuest is 2002 and DelCall is 2016.
    /// </summary>
    SetFaSheCall = 2001,
    CreateQuest,

    Nextq,

    GetQuest,

    SetQuest,

    AnsStart,

    AnsContinue,

    AnsEnd,

    AnsRight,

    AnsWrong,

    GetCurrentQD,

    GetLeftAnsCount,

    GetAllQDCount,

    GetQDIndex,

    AddCall,

    DelCall
}
#region 题库状态枚举
[System.Serializable]
public enum AnsStaus
{
    Initqd,

    Startqd, 

    Nextqd, 

    Rightqd,

    Continueqd,

    Endthisqd,

    EndAllqd,

    Failedqd,

    UpTimeqd,

    Autoqd, 

    FaSheICON,

    Updateqd,

    TimerEnd,

    Setqds,

    AnsWrong,

    /// <summary>
    /// Count follows the fifteen states and equals 15, one past AnsWrong at 14.
    /// </summary>
    Count,

    ReLoadQDT,

    //AnsSysHandle 发出的名字
    FashICON = FaSheICON,
    ShowUwork = Updateqd,
    TimerChange = UpTimeqd,
    AnsBegin = Startqd,
    NextQuestion = Nextqd,
    AnsOver = Endthisqd,
    AnsWin = EndAllqd,
    AnsLose = Failedqd,
    ReAnsBegin = Continueqd,
    AnsTimeOver = TimerEnd,
    InitQuestion = Initqd,
    SetQuestion = Setqds
}
#endregion

public enum AnsEndState
{
    /// <summary>
    /// Wined is 2301, so Failed, Tied and None follow as 2302, 2303 and 2304.
    /// </summary>
    Wined=2301,
    Failed,
    Tied,
    None
}
#region 题库状态枚举
public enum AnsState
{
    Waiting =0,

    Answering,

    Pause,

    Finish,

    AllFinish,

    None,

    UnStart = None,

    Loding = None,

    Ready = Waiting
    
}
#endregion

#region 回调接口
public interface AnsCallBack
{
    /// <summary>
    /// Callbacks are keyed by AnsStaus; deleteCallback takes the same state and delegate that were
    /// added.
    /// </summary>
    void AddCallback(AnsStaus CallState, UnityEngine.Events.UnityAction<object> data);

    void deleteCallback(AnsStaus CallState, UnityEngine.Events.UnityAction<object> data);
}
#endregion

#region 数据库操作接口
public interface AnsDHandle
{
    //生成科目题库
    void CreateQuestions(int grade, int qnum);

    //设置题目信息
    void SetQuestions(object data);

    
}
#endregion

#region 题库图标操作接口
public interface AnsSHandle
{
    //创建图标
    void CreateIcon(object data);

    //设置图标
    void SetIcon(object data);
}

public interface AnsIHandle
{
    void CreateIconArray(object data, UnityEngine.Events.UnityAction<object> call);
    
    //设置图标
    void SetIconArray(object data);
}
#endregion
