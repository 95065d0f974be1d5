/*
 * Runs a timed question-and-answer round. AnsSys builds AnsInit from the question tables and
 * passes the Init methods of the timer, control, answer-count and next-question handlers to
 * ainit.Init. FasheICON plans icon launches for the current question and fires them as timer ticks
 * arrive. AnsSysHandle wraps AnsSys, turns short message IDs into calls on it, keeps the round
 * state in ARGameState and reports each step to listeners through a Callback table keyed by
 * AnsStaus. A round runs InitQuestion, then NextQuestion (which plans the icons), then AnsStart,
 * then SingleUpdateTimer ticks and AnsRight calls until the answer count or the timer runs out.
 * IconsArray uses the same slot rules, but it is polled each frame and launches by Time.time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// Keeps the remaining answer count in the shared AnsData and tests icon names against the current
/// question's answers.
/// </summary>
public class AnsRight:IAnsHandle,IAnsRightHandle
{
    public void EnemyAnRight(int qlc)
    {
        ansData.QAnsCount = ansData.QAnsCount;
     
    }

    /// <summary>
    /// Overwrites QAnsCount with the given count. AnsSysHandle.AnsRight passes the remaining count
    /// after it has already decremented it.
    /// </summary>
    public void PalyerAnRight(int qlc)
    {
        ansData.QAnsCount = qlc;
    }

    /// <summary>
    /// Decrements the count and stores it through the int overload, so a count of 3 becomes 2.
    /// </summary>
    public void PalyerAnRight()
    {
        ansData.QAnsCount--;
        PalyerAnRight(ansData.QAnsCount);
    }

    /// <summary>
    /// Returns true only when _icon is an entry of the current question's Anss collection.
    /// </summary>
    public bool IsPlayerAnRight(string _icon)
    {
        if (ansData.qd.Anss.Contains(_icon))
            return true;

        return false;
    }
}

/// <summary>
/// Creates the answer handlers around one set of tables and forwards calls to them. It keeps no
/// round state; AnsSysHandle adds that on top.
/// </summary>
public class AnsSys : IAnsSys,AnsCallBack
{
    private AnsCtrl ac;
    private AnsInit ainit;
    private AnsRight anright;
    private AnsNextqd nextqd;
    private FasheICON FaICON;
    private AnsUpdateTime UpdateTime;
    /// <summary>
    /// Tables are fetched by name. FaICON is a component supplied from outside; it gets the icon
    /// and prop tables, ainit as its question source and UpdateTime as its timer source.
    /// </summary>
    public AnsSys(TableSys ts,FasheICON FaICON)
    {
        var IconT = ts.GetTable("IconT");
        var PropT = ts.GetTable("PropT");
        var QuestionT = ts.GetTable("QuestionT");
        ainit = new AnsInit(IconT, QuestionT, PropT);
        anright = new AnsRight();
        ac = new AnsCtrl();
        nextqd = new AnsNextqd();
        UpdateTime = new AnsUpdateTime();
        ainit.Init(UpdateTime.Init);
        ainit.Init(ac.Init);
        ainit.Init(anright.Init);
        ainit.Init(nextqd.Init);
        this.FaICON = FaICON;
        this.FaICON.Init(IconT, PropT, ainit, UpdateTime);
    }

    /// <summary>
    /// Exposes ainit as the question-data interface. AnsSysHandle reads the current question,
    /// counts and indexes through it.
    /// </summary>
    public IGetQuestionData GetQData
    {
        get
        {
            return ainit;
        }
    }

    public void AddCallback(AnsStaus CallState, UnityAction<object> data)
    {
        
    }

    /// <summary>
    /// On AnsEnd, pending icon launches are stopped and the plans are cleared before ac.AnsEnd
    /// receives the win flag from data[0]. Only AnsEnd produces a result, so start and continue
    /// leave BehaviorData null.
    /// </summary>
    public void AnsCtrlHandle(AnsCtrlEnum ace, BehaviorState BS, params object[] data)
    {
        object obj = null;
        switch (ace)
        {
            case AnsCtrlEnum.AnsStart:
               ac.AnsStart();
                break;
            case AnsCtrlEnum.AnsEnd:
                FaICON.Dispose();
                obj =  ac.AnsEnd((bool)data[0]);
                break;
            case AnsCtrlEnum.AnsContinue:
                ac.AnsContinue();              
                break;          
        }
        if (BS != null)
            BS.BehaviorData = obj;
    }

    /// <summary>
    /// data[0] must be a boxed int holding the new remaining count; any other type throws
    /// InvalidCastException.
    /// </summary>
    public void AnsRight(params object[] data)
    {
        anright.PalyerAnRight((int)data[0]);
    }


    public void deleteCallback(AnsStaus CallState, UnityAction<object> data)
    {

    }

    public void InitQuestion(int grade)
    {
        ainit.CreateQuestion(grade);
    }

    /// <summary>
    /// nectqd must return a boxed bool, and icons for the new question are planned only when it is
    /// true. A BehaviorState created here for a null BS is local, so the caller does not see the
    /// result in that case.
    /// </summary>
    public void NextQuestion(BehaviorState BS)
    {
        object obj = null;
        obj = nextqd.nectqd();
        if (BS == null)
            BS = new BehaviorState();
        BS.BehaviorData = obj;
        bool flag = (bool)obj;
        if (flag)
            FaICON.CreateIcons(ainit);
    }

    /// <summary>
    /// Same as the parameterless overload, but it moves to the question named QName.
    /// </summary>
    public void NextQuestion(BehaviorState BS, string QName)
    {
        object obj = null;
        obj = nextqd.nectqd(QName);
        if (BS == null)
            BS = new BehaviorState();
        BS.BehaviorData = obj;
        bool flag = (bool)obj;
        if (flag)
            FaICON.CreateIcons(ainit);

    }

    public void SetFaSheCallBack(UnityAction<object> call)
    {
        FaICON.FasheICONCall = call;
    }

    /// <summary>
    /// Maps each timer command onto UpdateTime. On SingleUpdateTimer, FaICON launches the icons for
    /// the current second before UpdateTime decrements the timer, so the elapsed second is computed
    /// from the value before the tick. Getters write their result to BS; setters leave it null.
    /// </summary>
    public void TimerHandle(AnsTimeCtrl atc, BehaviorState BS, params object[] data)
    {
        object value = null;
        switch (atc)
        {
            case AnsTimeCtrl.AddTimer:
                UpdateTime.AddTimer((int)data[0]);
                  break;
            case AnsTimeCtrl.GetAllQDTimer:
                value =  UpdateTime.GetAllqdTimer();
                break;
            case AnsTimeCtrl.GetQDTimer:
                value =  UpdateTime.GetqdTimer();
                break;
            case AnsTimeCtrl.GetTimer:
                value = UpdateTime.GetTimer();
                break;
            case AnsTimeCtrl.RemoteUpdateTimer:
                UpdateTime.UpdateTimer((int)data[0]);
                break;
            case AnsTimeCtrl.SingleUpdateTimer:
                FaICON.UpdateTimer();
                UpdateTime.UpdateTimer();
                break;
        }
        if (BS != null)
            BS.BehaviorData = value;
    }

    public object GetQuestion()
    {
        return ainit.GetCreateQuestions();
    }

    public void SetQuestion(object data)
    {
        ainit.SetQuestions(data);
    }

    public bool IsFinishAll()
    {
        return nextqd.IsFinishAll();
    }

}

/// <summary>
/// Message-driven front end for AnsSys. It moves gstate through Waiting, Answering, Finish and
/// AllFinish and turns each step into AnsStaus callbacks.
/// </summary>
public class AnsSysHandle : NotUIBehavior, IAnsSys, AnsCallBack
{
    private AnsSys ansSys;
    private Callback runCall;
    private ARGameState gstate;

    /// <summary>
    /// The IAnsSys passed in must be an AnsSys, or the cast throws. Icon launches are routed to
    /// FashICON listeners; a later SetFasheCallBack message replaces this forwarding.
    /// </summary>
    public AnsSysHandle(IAnsSys anssys,ARGameState gstate)
    {
        ansSys =(AnsSys) anssys;
        runCall = new Callback();
        this.gstate = gstate;
        InitID();
        SetFaSheCallBack((object obj) =>
        {
            runCall.RunCallback((int)AnsStaus.FashICON, obj);
        });
    }

    public void AddCallback(AnsStaus CallState, UnityAction<object> data)
    {
        runCall.AddCallback((int)CallState, data);      
    }

    /// <summary>
    /// AnsSys acts first, and the state and callbacks follow.
    /// </summary>
    public void AnsCtrlHandle(AnsCtrlEnum ace, BehaviorState BS, params object[] data)
    {
        ansSys.AnsCtrlHandle(ace, BS, data);
        switch (ace)
        {
            // At the start, ShowUwork receives content and the full answer count twice, meaning
            // none answered yet. TimerChange follows, and the state becomes Answering before
            // AnsBegin fires, so AnsBegin listeners already see Answering.
            case AnsCtrlEnum.AnsStart:
                IData qd = (IData)ansSys.GetQData.GetCurrentQd();
                runCall.RunCallback((int)AnsStaus.ShowUwork, new System.Collections.ArrayList()
                {
                    (string)qd.GetValue(PropDataName.Content),
                    (int)qd.GetValue(PropDataName.ansCount),
                    (int)qd.GetValue(PropDataName.ansCount)
                });
                BehaviorState bs = new BehaviorState();
                ansSys.TimerHandle(AnsTimeCtrl.GetTimer, bs);
                int t = (int)bs.BehaviorData;
                runCall.RunCallback((int)AnsStaus.TimerChange, t);
                gstate.SetAnsState(AnsState.Answering);
                runCall.RunCallback((int)AnsStaus.AnsBegin, null);
                break;
            // AllFinish is set before the win or lose callback. It also makes NextQuestion ignore
            // later calls. data[0] must be a boxed bool.
            case AnsCtrlEnum.AnsEnd:
                gstate.SetAnsState(AnsState.AllFinish);
                bool r = (bool)data[0];
                if (r)
                {
                    runCall.RunCallback((int)AnsStaus.AnsWin, null);
                }
                else
                {
                    
                    runCall.RunCallback((int)AnsStaus.AnsLose, null);
                }
                break;
            // TimerChange and ReAnsBegin fire before the state returns to Answering, so those
            // listeners still see the previous state.
            case AnsCtrlEnum.AnsContinue:
                BehaviorState bs1 = new BehaviorState();
                ansSys.TimerHandle(AnsTimeCtrl.GetTimer, bs1);
                int t1 = (int)bs1.BehaviorData;
                runCall.RunCallback((int)AnsStaus.TimerChange, t1);             
                runCall.RunCallback((int)AnsStaus.ReAnsBegin, null);
                gstate.SetAnsState(AnsState.Answering);             
                break;
        }
        
    }

    /// <summary>
    /// Ignored unless the state is Answering. Example: with 3 left, the count becomes 2 and
    /// ShowUwork gets content, 2 and the total. With 1 left, it becomes 0, the state turns Finish
    /// and AnsOver fires; further answers and timer ticks are then ignored.
    /// </summary>
    public void AnsRight(params object[] data)
    {
        if (gstate.GetAnsState() != AnsState.Answering)
            return;
        int qlc =  ansSys.GetQData.GetqdLeftAnsCount();
        qlc--;
      
        ansSys.AnsRight(qlc);
        IData qd = (IData)ansSys.GetQData.GetCurrentQd();
        runCall.RunCallback((int)AnsStaus.ShowUwork, new System.Collections.ArrayList()
        {
            (string)qd.GetValue(PropDataName.Content),
            qlc,
            (int)qd.GetValue(PropDataName.ansCount)
        });
        if (qlc <= 0)
        {
            gstate.SetAnsState(AnsState.Finish);
            runCall.RunCallback((int)AnsStaus.AnsOver, null);         
        }
    }

    /// <summary>
    /// Waiting is set after the questions are created and before the InitQuestion callback, so
    /// listeners see the new state.
    /// </summary>
    public void InitQuestion(int grade)
    {
        ansSys.InitQuestion(grade);
        gstate.SetAnsState(AnsState.Waiting);
        runCall.RunCallback((int)AnsStaus.InitQuestion, null);
    }

    public object GetQuestion()
    {
        return ansSys.GetQuestion();
    }

    /// <summary>
    /// Lists the message IDs this behaviour answers. Each one has a case in CallMethod, so a new
    /// message needs an entry both here and there.
    /// </summary>
    protected override void InitID()
    {
        IDs.Add((short)AnsCtrlID.SetFasheCallBack);
        IDs.Add((short)AnsCtrlID.NextQuestion);
        IDs.Add((short)AnsCtrlID.GetQuestion);
        IDs.Add((short)AnsCtrlID.SetQuestion);
        IDs.Add((short)AnsCtrlID.InitQuestion);

       
        IDs.Add((short)AnsCtrlID.GetTimer);
        IDs.Add((short)AnsCtrlID.GetQDTimer);
        IDs.Add((short)AnsCtrlID.GetAllQDTimer);
        IDs.Add((short)AnsCtrlID.UpdateQdTimer);
        IDs.Add((short)AnsCtrlID.AddTimer);
        IDs.Add((short)AnsCtrlID.UpdateSingelTimer);

        IDs.Add((short)AnsCtrlID.PalyerWin);
        IDs.Add((short)AnsCtrlID.PlayerLose);
        IDs.Add((short)AnsCtrlID.ReAnsQD);
        IDs.Add((short)AnsCtrlID.AddCallback);
        IDs.Add((short)AnsCtrlID.DelateCallback);

        IDs.Add((short)AnsCtrlID.GetQDCount);
        IDs.Add((short)AnsCtrlID.ReLoadQDT);
        IDs.Add((short)AnsCtrlID.GetAnsQD);
        IDs.Add((short)AnsCtrlID.GetCurQDData);
        IDs.Add((short)AnsCtrlID.GetqdLeftAnsCount);

        IDs.Add((short)AnsCtrlID.AnsRight);
        IDs.Add((short)AnsCtrlID.AnsWrong);

    }


    /// <summary>
    /// Routes a message ID to its handler. Getters write to BS only when one is given.
    /// </summary>
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        switch (id)
        {
            case (short)AnsCtrlID.SetFasheCallBack:
                SetFaSheCallBack((UnityAction<object>)data[0]);
                break;
            case (short)AnsCtrlID.InitQuestion:
                      
                InitQuestion((int)data[0]);
                break;
            case (short)AnsCtrlID.SetQuestion:
                SetQuestion(data[0]);
                break;
            case (short)AnsCtrlID.GetQuestion:
                object qs = GetQuestion();
                if (BS != null)
                    BS.BehaviorData = qs;
                break;
            case (short)AnsCtrlID.NextQuestion:
                NextQuestion(BS);
                break;
            case (short)AnsCtrlID.GetQDCount:
                if (BS != null)
                    BS.BehaviorData = ansSys.GetQData.GetQCount();
                break;
            case (short)AnsCtrlID.GetTimer:
                      
            // The ID is cast straight to AnsTimeCtrl, so the numeric values of these IDs must
            // match the enum members they stand for.
            case (short)AnsCtrlID.GetQDTimer:
            case (short)AnsCtrlID.GetAllQDTimer:
            case (short)AnsCtrlID.UpdateQdTimer:
            case (short)AnsCtrlID.AddTimer:
            case (short)AnsCtrlID.UpdateSingelTimer:
                TimerHandle((AnsTimeCtrl)id, BS, data);
                break;
            case (short)AnsCtrlID.AnsRight:
                AnsRight(data);
                break;
            // A wrong answer only notifies listeners; the count and timer stay unchanged.
            case (short)AnsCtrlID.AnsWrong:
                runCall.RunCallback((int)AnsStaus.AnsWrong, null);
                break;
            // These IDs are cast straight to AnsCtrlEnum, so their numeric values must match the
            // start, end and continue members.
            case (short)AnsCtrlID.PalyerWin:
            case (short)AnsCtrlID.ReAnsQD:
            case (short)AnsCtrlID.PlayerLose:
                AnsCtrlHandle((AnsCtrlEnum)id, BS, data);
                break;
            case (short)AnsCtrlID.AddCallback:
                // data[0] must be a boxed int naming the AnsStaus, and data[1] the listener.
                AddCallback((AnsStaus)(int)data[0], (UnityAction<object>)data[1]);
                break;
            case (short)AnsCtrlID.DelateCallback:
                deleteCallback((AnsStaus)(int)data[0], (UnityAction<object>)data[1]);
                break;
            // Only notifies listeners; nothing is reloaded here.
            case (short)AnsCtrlID.ReLoadQDT:
                runCall.RunCallback((int)AnsStaus.ReLoadQDT, null);
                break;
            case (short)AnsCtrlID.GetAnsQD:
                if (BS != null)
                    BS.BehaviorData = ansSys.GetQData.GetqdIndex(); 
                break;
            case (short)AnsCtrlID.GetCurQDData:
                if (BS != null)
                    BS.BehaviorData = ansSys.GetQData.GetCurrentQd();
                break;
              
            case (short)AnsCtrlID.GetqdLeftAnsCount:
                if (BS != null)
                    BS.BehaviorData = ansSys.GetQData.GetqdLeftAnsCount();
                break;
        }
    }

    public void deleteCallback(AnsStaus CallState, UnityAction<object> data)
    {
        runCall.deleteCallback((int)CallState, data);
    }

    

    /// <summary>
    /// Ignored before a round has a state and after AllFinish. Otherwise AnsSys advances, then
    /// listeners get the new question.
    /// </summary>
    public void NextQuestion(BehaviorState BS)
    {
        if (gstate.GetAnsState() == AnsState.None||gstate.GetAnsState()==AnsState.AllFinish)
            return;
        ansSys.NextQuestion(BS);
        nextqupdate();
    }

    public void NextQuestion(BehaviorState BS, string QName)
    {
        if (gstate.GetAnsState() == AnsState.None || gstate.GetAnsState() == AnsState.AllFinish)
            return;
        ansSys.NextQuestion(BS, QName);
        nextqupdate();
    }

    /// <summary>
    /// Listeners read the payload by position: question count, current index, content, answer
    /// count, question audio, normal audio. The state returns to Waiting, so answers are ignored
    /// until AnsStart or AnsContinue.
    /// </summary>
    private void nextqupdate()
    {
        IData curqd =(IData) ansSys.GetQData.GetCurrentQd();
        runCall.RunCallback((int)AnsStaus.NextQuestion, new System.Collections.ArrayList
                            ()
                            {
                                ansSys.GetQData.GetQCount(),
                                ansSys.GetQData.GetqdIndex(),
                                (string)curqd.GetValue(PropDataName.Content),
                                (int)curqd.GetValue(PropDataName.ansCount),
                                (string)curqd.GetValue(PropDataName.AudioQues),
                                (string)curqd.GetValue(PropDataName.AudioNormal)
                            });
        gstate.SetAnsState(AnsState.Waiting);
    }

    public void SetFaSheCallBack(UnityAction<object> call)
    {
        ansSys.SetFaSheCallBack(call);
    }

    /// <summary>
    /// The SetQuestion listeners run after the data has been applied.
    /// </summary>
    public void SetQuestion(object data)
    {
        ansSys.SetQuestion(data);
        runCall.RunCallback((int)AnsStaus.SetQuestion, null);
    }

    /// <summary>
    /// For every command except GetTimer, the timer is read before and after, and TimerChange
    /// reports the new value. bsc is reused for the second read.
    /// </summary>
    public void TimerHandle(AnsTimeCtrl atc, BehaviorState BS, params object[] data)
    {

        if (atc != AnsTimeCtrl.GetTimer)
        {
            BehaviorState bsc = new BehaviorState();
            ansSys.TimerHandle(AnsTimeCtrl.GetTimer, bsc);
            int beforT = (int)bsc.BehaviorData;
            // A tick outside Answering is dropped entirely. Timeout is checked on the value before
            // the tick: a tick at 1 lowers it to 0 with no timeout, and the next tick sees 0, sets
            // Finish and fires AnsTimeOver. That tick is still passed on, and TimerChange still
            // fires.
            if(atc==AnsTimeCtrl.SingleUpdateTimer)
            {
                if (gstate.GetAnsState() != AnsState.Answering)
                    return;
                if (beforT <= 0)
                {
                    gstate.SetAnsState(AnsState.Finish);
                    runCall.RunCallback((int)AnsStaus.AnsTimeOver, null);
                }                    

            }
            ansSys.TimerHandle(atc, BS, data);
            ansSys.TimerHandle(AnsTimeCtrl.GetTimer, bsc);
            runCall.RunCallback((int)AnsStaus.TimerChange, (int)bsc.BehaviorData);
        }
        else
        {
            ansSys.TimerHandle(atc, BS, data);
        }
        
    }
    /// <summary>
    /// Answer membership is decided by the question data, not by this handle.
    /// </summary>
    public bool IsAns(string _icon)
    {
        return ansSys.GetQData.IsAns(_icon);
    }

    public bool IsFinishAll()
    {
        return ansSys.IsFinishAll();
    }
}
/// <summary>
/// 回答系统更新时间系统，定时系统：
/// 定时Qd对象来控制回答的Icon的发射事件。
/// </summary>
public class AnsUpdateTime : IAnsHandle,ITimeqdHandle
{
    /// <summary>
    /// Counts down by one per tick, only while ARFacade's game state is Answering. The new value
    /// goes through the int overload, which repeats that check.
    /// </summary>
    public void UpdateTimer()
    {
        if(ARFacade.Instance.arGameState.GetAnsState()==AnsState.Answering)
        {
            ansData.timer--;
            UpdateTimer(ansData.timer);
        }
    }

    /// <summary>
    /// Outside Answering the new value is dropped, whereas AddTimer applies in any state.
    /// </summary>
    public void UpdateTimer(int timer)
    {
        if (ARFacade.Instance.arGameState.GetAnsState() == AnsState.Answering)
        {
            ansData.timer = timer;
           
        }
    }


    /// <summary>
    /// A negative amount subtracts, and nothing keeps the result at or above zero.
    /// </summary>
    public void AddTimer(int _timer)
    {
        ansData.timer += _timer;
    }

    public int GetTimer()
    {
        return ansData.timer;
    }

    /// <summary>
    /// The question's full time. FasheICON subtracts GetTimer from it to get the elapsed seconds.
    /// </summary>
    public int GetqdTimer()
    {
        return ansData.qd.timer;
    }
    public int GetAllqdTimer()
    {
        return ansData.AllAnsTimer;
    }

    /// <summary>
    /// After this, ansData is null, so the other members throw NullReferenceException until Init
    /// stores new data.
    /// </summary>
    public void Dispose()
    {
        ansData = null;
    }
}

/// <summary>
/// Listener table keyed by an int state; several listeners per state run in the order they were
/// added.
/// </summary>
public class Callback
{
    Dictionary<int, List<UnityAction<object>>> callback;
    public Callback()
    {
        // Lists for states 0 to 14 exist up front; AddCallback creates any others on demand.
        callback = new Dictionary<int, List<UnityAction<object>>>();
        for (int i = 0; i < 15; i++)
        {
            callback[i] = new List<UnityAction<object>>();
        }
    }

    /// <summary>
    /// The pre-created lists go too, so later AddCallback calls rebuild them on demand.
    /// </summary>
    public void Dispose()
    {
        callback.Clear();
    }

    /// <summary>
    /// An unknown state does nothing. Count is re-read on each pass, so a listener added to the
    /// same state during the run is also called in that run.
    /// </summary>
    public void RunCallback(int State,object data)
    {
        if (callback.ContainsKey(State))
        {
            for (int i = 0; i < callback[State].Count; i++)
            {
                callback[State][i](data);
            }
        }   
    }

    /// <summary>
    /// A delegate equal to one already registered (same method and target) is not added again, so
    /// it runs once per state.
    /// </summary>
    public void AddCallback(int State, UnityAction<object> data)
    {
        if (!callback.ContainsKey(State))
            callback[State] = new List<UnityAction<object>>();
        if (!callback[State].Contains(data))
            callback[State].Add(data);
    }

    /// <summary>
    /// Removal needs a delegate equal to the registered one; a separately written lambda with the
    /// same body does not match.
    /// </summary>
    public void deleteCallback(int State, UnityAction<object> data)
    {
        if (callback.ContainsKey(State))
        {
            if (callback[State].Contains(data))
                callback[State].Remove(data);           
        }        
    }
}

/// <summary>
/// Plans, for the current question, which elapsed seconds launch an answer icon, a prop or a
/// distractor. Pending launches run as coroutines, and each launched icon goes to FasheICONCall as
/// an AnsUIbaseData.
/// </summary>
public class FasheICON : MonoBehaviour,InitIcons
{
    protected ITimeqdHandle ansSys;
    protected  IGetQuestionData igcd;
    private IGetTableITemCount IconCount;
    private IGetTableITemFromKey IconTK;
    private IGetTableITemFromIndex IconTI;
    private IGetTableITemFromKey PropT;
    private IGetTableITemFromIndex PropTI;
    
    public UnityAction<object> FasheICONCall;
    /// <summary>
    /// ICData grouped by whole elapsed second (TimerIndex); rebuilt by Init().
    /// </summary>
    private Dictionary<int, List<IconBeahavoirState>> FasheEvent = new Dictionary<int, List<IconBeahavoirState>>();
    private List<IconBeahavoirState> ICData = new List<IconBeahavoirState>();
    /// <summary>
    /// Must run before CreateIcons. The same table object serves as count, key lookup and index
    /// lookup.
    /// </summary>
    public void Init(ITableHandle IconT,ITableHandle PropT,IGetQuestionData igcd,ITimeqdHandle ansSys)
    {
        IconCount = IconT;
        IconTK = IconT;
        IconTI = IconT;
        this.PropT = PropT;
        PropTI = PropT;
        this.igcd = igcd;
        this.ansSys = ansSys;
    }

    /// <summary>
    /// Regroups ICData by second. It must follow CreateIcons or SetIcons, or UpdateTimer finds no
    /// launches. The print logs how many distinct seconds have launches.
    /// </summary>
    public void Init()
    {
        FasheEvent.Clear();
        foreach (var item in ICData)
        {
            if (!FasheEvent.ContainsKey(item.TimerIndex))
            {
                FasheEvent[item.TimerIndex] = new List<IconBeahavoirState>();               
            }
            FasheEvent[item.TimerIndex].Add(item);
        }
        print(FasheEvent.Count);
    }
    /// <summary>
    /// ix is the elapsed seconds; a question timer of 30 with 26 left gives 4. Each entry for
    /// second 4 launches after its fractional Interval delay.
    /// </summary>
    public void UpdateTimer()
    {
        int ix = ansSys.GetqdTimer() - ansSys.GetTimer();
        if(FasheEvent.ContainsKey(ix))
        {
            foreach (var item in FasheEvent[ix])
            {
                StartCoroutine(IECall(item.Interval,FaICON, item));
            }
        }
    }

    /// <summary>
    /// CreateIcons calls this first, so launches from a previous question cannot fire into the new
    /// one.
    /// </summary>
    public void Dispose()
    {
        StopAllCoroutines();
        FasheEvent.Clear();
        ICData.Clear();
    }

    /// <summary>
    /// Prop entries are looked up in PropT and others in IconT, by name.
    /// </summary>
    private void FaICON(object data)
    {
        IconBeahavoirState _ib = (IconBeahavoirState)data;
        IData _datanew = null;
        AnsUIbaseData AUI;
        if (_ib.IsProp)
        {
            AUI = new AnsPropUIData();
            AUI.IsPropIcon = true;
            _datanew = (PropData) PropT.GetObjFromKey(_ib.IconData);            
        }
        else
        {
            AUI = new AnsUIbaseData();
            AUI.IsPropIcon = false;
            _datanew = (BaseIconData)IconTK.GetObjFromKey(_ib.IconData);
        }
        // id packs question index, second and hundredths of the interval: index 2, second 5, 0.4
        // gives 20000+5000+40=25040. The sum is cast to short, so totals above 32767 wrap to
        // negative values.
        AUI.id = (short) (igcd.GetqdIndex()*10000 + _ib.TimerIndex*1000+(int)(_ib.Interval*100));
        AUI.Icon = _datanew;        
        if (FasheICONCall!= null)
            FasheICONCall(AUI);            
    }

    /// <summary>
    /// fasheTimerarry maps a slot index to a kind: 0 answer, 1 prop, 2 distractor. Answers are
    /// spread over the candidate slots first, then props are drawn from the remaining distractor
    /// slots. The current question must be an XmlQuestionData, or the cast throws.
    /// </summary>
    public void CreateIcons(object data)
    {
        Dispose();
        XmlQuestionData qd = (XmlQuestionData)igcd.GetCurrentQd();
        //获取答案个数
        int AnIconCount = Formula.GetAnIconCount(qd.ansCount, qd.difficulty);
        //获取道具个数
        int PropCount = Formula.GetPropCount(qd.ansCount);
        //获取回答题目总时长
        int alltimer = qd.timer;
        //获取发射间隔
        float im = (float)qd.repeatRate;
        Dictionary<int, int> fasheTimerarry = new Dictionary<int, int>();
        //获取所有的发射数组
        List<int> AllFasheArrayCount =  FasheArray(alltimer, im);
        //根据答案个数， 获取答案发射数的间隔数
        List<int> AnFasheArrayCount = APFasheArray(AnIconCount, AllFasheArrayCount, qd.timer, (float)qd.repeatRate, fasheTimerarry);
        //创建剩余随机发射数.
        PFasheArray(PropCount, AnFasheArrayCount,fasheTimerarry);
        InitqdIcons(qd,fasheTimerarry);
        Init();
    }
    //初始化当前回答题目icon数组
    private void InitqdIcons(XmlQuestionData qd,Dictionary<int,int> fasheTimerarry)
    {
        
        // Each slot becomes one entry: a random answer, a random prop marked IsProp, or a random
        // icon that is not an answer.
        foreach (var item in fasheTimerarry)
        {
            IconBeahavoirState _ib;
            bool fasheisprop = false;
            string data = string.Empty;
            switch (item.Value)
            {
                case 0:
                    data = (string) qd.Anss[UnityEngine.Random.Range(0, qd.Anss.Count)];
                    break;
                case 1:
                    int _propindex = UnityEngine.Random.Range(0, PropTI.GetTableCount());
                    PropData _pd =(PropData)PropTI.GetObjFromIndex(_propindex);
                    fasheisprop = true;
                    data = _pd.Name;                    
                    break;
                case 2:
                    int _Maxicon = IconCount.GetTableCount();
                    // It keeps drawing until a non-answer icon comes up, so IconT must contain at
                    // least one icon that is not among the answers.
                    while (true)
                    {
                        IData id = (BaseIconData)IconTI.GetObjFromIndex(UnityEngine.Random.Range(0, _Maxicon));
                        if (qd == null)
                        {
                            UnityEngine.Debug.LogError("qd is NULL");
                            break;
                        }
                        if (!qd.Anss.Contains(((BaseIconData)id).Name))
                        {
                            data = ((BaseIconData)id).Name;
                            break;
                        }                      
                    }                   
                    break;
            }

            //首先获取发射时间
            float Keytime = item.Key*(float)qd.repeatRate;
            // Slot to time: slot 7 at a rate of 0.7 is 4.9 seconds, giving TimerIndex 4 and an
            // Interval near 0.9.
            int intAni = (int)Keytime;
            float _f=Keytime-intAni;
            //获取所有间隔的键值 , 通过键值获取发射时间下标以及当前剩余的发射间隔
            _ib.TimerIndex = intAni;
            _ib.Interval = _f;
            _ib.IsProp = fasheisprop;
            _ib.IconData = data;
            // IconBeahavoirState is a struct, so Contains compares all its fields by value.
            if (!ICData.Contains(_ib))
                ICData.Add(_ib);           
        }
    }

    //根据alltimer 和 发射默认间隔 来获取发射数组
    private List<int> FasheArray(int alltimer,float repeaRate)
    {
        // Keeps slots whose time lies between 2 seconds and half the question time. With 20
        // seconds and a rate of 1.5, _count is 13 and the result is 2 to 6 (3.0 to 9.0 seconds).
        List<int> fasheTimerarry = new List<int>();
        int _count = (int) Mathf.RoundToInt(alltimer / repeaRate);
        for (int i = 0; i <= _count; i++)
        {
            if(i*repeaRate>=2f&&i*repeaRate<=alltimer*0.5f)
                fasheTimerarry.Add(i);
        }
        return fasheTimerarry;
    }
    /// <summary>
    /// 平均的插入 qc个 数 , 第二个为平均的key数组下标数组,不包含跟随机的key相等;
    /// </summary>
    private List<int> APFasheArray(int qcount,List<int> arraynum,int alltimer,float repeatRate,Dictionary<int,int> fasheTimerarry)
    {      
        // Slots are walked in order. A slot becomes an answer when its time reaches _minitimer
        // times the answers placed so far; every other slot becomes a distractor and is returned.
        // With 20 seconds and 2 answers, _minitimer is 3.5, so of slots 2 to 6 at 1.5, slots 2 and
        // 3 are answers and 4 to 6 are returned.
        int tmpcount = 0;
        int _Count = arraynum.Count;
        qcount = Mathf.Min(qcount, arraynum.Count);
        //假定活动长度为 alltimer * 0.5f;
        float _minitimer = (alltimer * 0.5f - 3) / qcount;
        List<int> keys = new List<int>();
        for (int i = 0; i < _Count; i++)
        {
            int _index = Mathf.Min(i, _Count-1);
            if (tmpcount >= qcount)
            {   //添加到随机数组      
                fasheTimerarry[arraynum[_index]] = 2;
                keys.Add(arraynum[_index]);
            }
            else
            {
                if (arraynum[_index] * repeatRate >= _minitimer * tmpcount)
                {
                    fasheTimerarry[arraynum[_index]] = 0;
                    tmpcount++;
                }
                else
                {
                    //添加到随机数组
                    fasheTimerarry[arraynum[_index]] = 2;
                    keys.Add(arraynum[_index]);
                }
            }
        }
        return keys;
    }
    //权限随机出道具发射item
    private void PFasheArray(int pcount,List<int> keys,Dictionary<int ,int> fasheTimerarry)
    {
        // If pcount is at least the number of distractor slots, no props are placed. Otherwise
        // pcount random slots are changed to props: of 4, 5 and 6 with two props, one distractor
        // remains.
        keys.Sort((x, y) =>
        {
            return x.CompareTo(y);            
        });

        if (keys.Count - pcount <= 0)
        {
            return;
        }
        int _count = Mathf.Min(pcount, keys.Count);
        for (int i = 0; i < _count; i++)
        {
            int _index = Mathf.Min(UnityEngine.Random.Range(0, keys.Count), keys.Count-1);            
            //添加道具发射 
            fasheTimerarry[keys[_index]] = 1;            
            keys.RemoveAt(_index);
        }
    }
    
        /// <summary>
        /// Stores the caller's list itself, so Dispose clears that list too. Init() must be called
        /// afterwards to regroup it.
        /// </summary>
        public void SetIcons(object data)
    {
        ICData = (List<IconBeahavoirState>)data;
    }

    public object GetCreateIcons()
    {
        return ICData;
    }



    /// <summary>
    /// A negative delay is treated as zero.
    /// </summary>
    private IEnumerator IECall(float delay,UnityAction<object> call,object obj)
    {
        yield return new WaitForSeconds(Mathf.Max(0, delay));
        if(call!=null)
            call(obj);     
    }
}

/// <summary>
/// Base for the handlers that share one AnsData. Init(object) stores it, and Init(call) hands the
/// stored value, null if unset, to the callback.
/// </summary>
public class IAnsHandle
{
    protected AnsData ansData;
    public void Init(object data)
    {
        ansData = (AnsData)data;
    }

    public void Init(UnityAction<object> call)
    {
        if (call != null)
            call(ansData);
    }
}
public class IUpdateTime
{
    
}



/// <summary>
/// Frame-polled launcher. It marks planned launch indices false for answers and true for props; the
/// other indices launch a distractor, kind 2.
/// </summary>
public class IconsArray
{   
    private int pCount;
    private int ansCount;
    private int difficulty;
    private int alltimer;
    private int fasheindex;

    private float fashetime;
    private float repeaRate;
    private Dictionary<int, bool> fasheTimerarry;
    private UnityAction<int, UnityAction<object>> onFashe;
    public IconsArray()
    {
        fasheTimerarry = new Dictionary<int, bool>();
    }

    /// <summary>
    /// repeatRate must be stored as a boxed double, and ansCount, difficulty and timer as boxed
    /// ints, or the unboxing casts throw.
    /// </summary>
    public void Init(UnityAction<int, UnityAction<object>> _onFashe,  IData id,int pcount)
    {
        onFashe = _onFashe;
        pCount = pcount;
        ansCount = (int)id.GetValue(PropDataName.ansCount);
        difficulty = (int)id.GetValue(PropDataName.difficulty);
        alltimer = (int)id.GetValue(PropDataName.timer);
        repeaRate =(float) (double)id.GetValue(PropDataName.repeatRate);
        FasheArray();
    }

    /// <summary>
    /// Fires once fashetime has passed. fashetime starts at 0, so the first call fires at once;
    /// after that it fires once per repeaRate seconds. Each planned index is removed after it
    /// fires, and the index advances on every fire.
    /// </summary>
    public void Update(UnityAction<object> call = null)
    {
        if (fashetime < Time.time)
        {
            fashetime = Time.time + repeaRate;
            if (fasheTimerarry.ContainsKey(fasheindex))
            {
                int _item = fasheTimerarry[fasheindex] == true ? 1 : 0;
                if (onFashe != null)
                    onFashe(_item, call);                
                fasheTimerarry.Remove(fasheindex);
            }
            else
            {
                if (onFashe != null)
                    onFashe(2, call);
            }
            fasheindex++;
        }
    }

    public void Dispose()
    {
        onFashe = null;
        fasheTimerarry.Clear();
    }


    /// <summary>
    /// Reserves answers plus props as planned slots, then converts all but fcount of them into
    /// props.
    /// </summary>
    private void FasheArray()
    {
        List<int> tmplist = AllFasheArray();
        int fcount = Formula.GetAnIconCount(ansCount, difficulty);
        int totalCount = fcount + pCount;
        APFasheArray(totalCount, tmplist);
        PFasheArray(fcount);
        fasheindex = 0;
    }


    /// <summary>
    /// 首先获取此次题目的发射长度
    /// </summary>
    private List<int> AllFasheArray()
    {
        List<int> fasheTimerarry = new List<int>();
        int _count = (int)Mathf.RoundToInt(alltimer / repeaRate);
        for (int i = 0; i <= _count; i++)
        {
            if(i*repeaRate>=2f&&i*repeaRate<=alltimer*0.5f)
                fasheTimerarry.Add(i);
        }
        return fasheTimerarry;
    }


    /// <summary>
    /// 平均的插入 qc个 数 , 第二个为平均的下标数组.
    /// </summary>
    private void APFasheArray(int fcount,List<int> arraynum)
    {
        // i starts at 0, where the threshold is 0, so the first pass already takes the earliest
        // fcount free slots in order. Later passes only run when there are fewer slots than
        // fcount. With slots 2 to 6 and fcount 3, slots 2, 3 and 4 are planned.
        int _count = 0;
        int _Alllength = arraynum.Count;
        float _minitimer = (alltimer*0.5f-3) /fcount;
        for (int i = 0; i <Mathf.Min(fcount,_Alllength); i++)
        {
            for (int j = 0; j < _Alllength; j++)
            {
                int _index = Mathf.Min(j,_Alllength-1);
                if (!fasheTimerarry.ContainsKey(arraynum[_index]) && arraynum[_index]*repeaRate >= _minitimer * i)
                {
                    fasheTimerarry[arraynum[_index]] = false;
                    _count++;
                    if (_count >= fcount)
                    {
                        break;
                    }
                }
            }
            if (_count >= fcount)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Turns count minus qcount random planned slots into props, leaving qcount answers: with 5
    /// planned and qcount 3, two become props.
    /// </summary>
    private void PFasheArray(int qcount)
    {
        List<int> key = new List<int>(fasheTimerarry.Keys);
        key.Sort((x, y) =>
        {
            return x.CompareTo(y);            
        });
        Debug.Log("答案数量："+ qcount+ "---道具数量："+pCount+"---发射间隔："+repeaRate);
        if (fasheTimerarry.Count - qcount <= 0)
        {
            return;
        }
        int _count = Mathf.Min(fasheTimerarry.Count - qcount, fasheTimerarry.Count);
        for (int i = 0; i < _count; i++)
        {
            int _index = Mathf.Min(UnityEngine.Random.Range(0, key.Count), key.Count-1);            
            fasheTimerarry[key[_index]] = true;            
            key.RemoveAt(_index);
        }
    }
}

/// <summary>
/// Prop effect that needs a camera to place its spawned object.
/// </summary>
public class ClickPropEffect : PropEffect
{
    protected Camera Cam;
    public ClickPropEffect(GameObject effectobj, Transform Trans, Transform _endpoint, Camera cam) : base(effectobj, Trans, _endpoint)
    {
        Cam = cam;
    }
    /// <summary>
    /// Needs at least a start and a target transform; otherwise nothing is spawned and null is
    /// returned.
    /// </summary>
    public override GameObject Play(params Transform[] Trans)
    {
        if (Trans.Length >= 2)
        {
            Transform _add = Trans[0];//起始位置
            Transform _tar = Trans[1];
            GameObject go = InstantiateObj();
            go.SetActive(true);
            SetInstantiateTranform(go, _add, _tar);           
            Vector3 d = Cam.WorldToScreenPoint(aar.position);
            d.z = Vector3.Distance(go.transform.position, Camera.main.transform.position);
            Vector3 b = Camera.main.ScreenToWorldPoint(d);
            SetInstantiateCom(go,_tar.position,aar.position);
            return go;
        }
        return null;
    }
}
