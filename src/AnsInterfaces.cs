/*
 * Declares the answer-round contracts: building and setting questions, start, right answers, next
 * question, timers, auto answers and end of round. IAnsSys gathers them into one entry point,
 * registers callbacks per AnsStaus, and takes AnsTimeCtrl codes in TimerHandle.
 */
using UnityEngine;
using UnityEngine.Events;

public interface GameAnsManager
{
    void AskForDestroy(object data);
    void RentunAskForInfo(object data);
}

public interface IAnsAutoHandle
{
    void AnsAuto();
}

public interface IAnsContinueHandle
{
    bool AnsContinue();
}

public interface IAnsEndHandle
{
    object AnsEnd(bool iswin);
}

public interface IAnsFactory
{
    void ClearICON();
    void ResCube(GameObject go);
    void RequireRight(short id);
}

public interface IAnsInitHandle
{
    void AnsInit(int grade = 0);
}

public interface IAnsNextqdHandle
{
    /// <summary>
    /// Both overloads return a bool, and the second names the question to move to.
    /// </summary>
    bool nectqd();
    bool nectqd(string qName);
}

public interface IAnsRightHandle
{
    /// <summary>
    /// Enemy and player right answers are reported through separate methods, and IsPlayerAnRight
    /// checks an icon string.
    /// </summary>
    void EnemyAnRight(int qlc);
    void PalyerAnRight(int qlc);
    void PalyerAnRight();
    bool IsPlayerAnRight(string _icon);
}

public interface IAnsStartHandle
{
    void AnsStart();
}

public interface IAnsSys : AnsCallBack
{
    void AddCallback(AnsStaus CallState, UnityAction<object> data);
    void deleteCallback(AnsStaus CallState, UnityAction<object> data);
    void SetFaSheCallBack(UnityAction<object> call);
    void InitQuestion(int grade);
    object GetQuestion();
    void SetQuestion(object data);
    void NextQuestion(BehaviorState BS);
    void NextQuestion(BehaviorState BS, string QName);
    void TimerHandle(AnsTimeCtrl atc, BehaviorState BS, params object[] data);
    void AnsRight(params object[] data);
    void AnsCtrlHandle(AnsCtrlEnum ace, BehaviorState BS, params object[] data);
    bool IsFinishAll();
}

public interface IGetQuestionData
{
    int GetqdIndex();
    int GetQCount();
    int GetqdLeftAnsCount();
    bool IsAns(string _icon);
    object GetQuestion(string qd);
    object GetCurrentQd();
}

public interface IInitAnsHandle
{
    void CreateQuestion(int grade);
    void SetQuestions(object data);
    object GetCreateQuestions();
}

public interface InitIcons
{
    void CreateIcons(object data);
    void SetIcons(object data);
    object GetCreateIcons();
}

public interface IconArrayHandle
{
    /// <summary>
    /// Init takes an int callback, an IData and a count, while Update and Dispose take nothing, so
    /// all inputs arrive through Init.
    /// </summary>
    void Init(UnityAction<int> onFashe, IData id, int pcount);
    void Update();
    void Dispose();
}

public interface ITimeqdHandle
{
    void AddTimer(int _timer);
    int GetTimer();
    int GetqdTimer();
    void UpdateTimer();
    int GetAllqdTimer();
}

public interface NewUserQIndex
{
    /// <summary>
    /// The count is read-only, while the question index has both a getter and a setter.
    /// </summary>
    int NewUserAnsNum { get; }
    int GetQIndex();
    void SetQIndex(int _index);
}
