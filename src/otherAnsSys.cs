/*
 * Runs one answering round. AnsInit resets the round, asks answerData for the questions of the
 * player's grade, shows the first one and sets the shared game state to Waiting; AnsStart then
 * moves it to Answering. While Answering, Update ticks a countdown scaled by ansConfig.Speed and
 * ends the round at zero. It also drives iahandle, whose schedule calls back into FasheIcon to
 * launch answer, prop or filler icons. AnsRight rewards correct picks and, once a question is
 * finished, moves to the next one or ends the round with a win. Results gather in rdata and are
 * sent with the AnsEnd event.
 */
using System.Collections;
using UnityEngine;

public class otherAnsSys : BaseAnsSystem
{
    public otherAnsSys()
    {
        NAME = "otherAnsSys";
        iahandle = new IconFArray();
        // The game state object comes from GameFacade, so other systems see the same Waiting,
        // Answering and Finish transitions.
        state = GameFacade.Instance.gameState;
    }

    public override void Init()
    {
        Debug.Log("题目开始");
    }
    #region Variable
    private int qindex, pretimer, alltimer;
    private float totaltime;
    /// <summary>
    /// Fraction of a countdown second; when it drops below 0, one second is taken off timer.
    /// </summary>
    private float _timer = 1f;
    protected XmlQuestionData qd;
    protected IconArrayHandle iahandle;
    #endregion
    private int indexs;
    #region AnsInit
    public override void AnsInit()
    {
        indexs = 0;
        rdata = new RewardData();
        qindex = 0;
        totaltime = 0;
        // Clears the previous answerData and launch schedule before new questions are set.
        Dispose();
        Debug.Log("题目生成");
        answerData.SetQuestion(GameFacade.Instance.GetGrade());
        // If no question has a positive count, the state is left unchanged instead of becoming
        // Waiting, so AnsStart will do nothing.
        if (!nextquetion())
        {
            return;
        }
        state.SetState(AnsState.Waiting);
    }
    #endregion

    public override void AnsStart()
    {
        if (state.GetState() != AnsState.Waiting) return;
        state.SetState(AnsState.Answering);
        GameFacade.Instance.dispatchEvent("IconBtnActive", true);
        GameFacade.Instance.dispatchEvent("UpdateFashePosition", null);
    }

    #region AnsRight
    public override bool AnsRight(string _name, bool isauto = false)
    {
        if (state.GetState() != AnsState.Answering)
            return false;
        bool isans = false;
        // A name that is not among the answers returns false with no reward.
        if (qd.Anss.Contains(_name))
        {
            GameFacade.Instance.AddCoins((int)(ansConfig.CoinsPercent * Formula.GetRewardCoins(LevelIndex)));
            // Example: Empiritical 10, difficulty 2, Empirvalue 5 and EmpPercent 1 add (10 + 2 ×
            // 5) × 1 = 20.
            rdata.EmpiricalValue += (ansConfig.Empiritical + (qd.difficulty * ansConfig.Empirvalue)) * ansConfig.EmpPercent;
            int fcount = (int)answerData.AnsRight(qd.Name);
            // Seconds remaining are added on every correct pick, not only on the last pick of a
            // question; this total feeds the star ratio at the end.
            totaltime += timer;
            GameFacade.Instance.dispatchEvent("ShowQuestionInfo", new object[] {
				new ArrayList(){
                    qd.Content,
                    answerData.GetqdCount(qd.Name),
                    qd.ansCount
                }

            });

            // Only a return value of 1 from answerData.AnsRight is treated as the question being
            // finished.
            if (fcount == 1)
            {
                timerWarn(false);
                rdata.Timer += timer;
                if (!nextquetion(isauto))
                {
                    Debug.Log("胜利了");
                    AnsEnd(true);
                }
                else if (!isauto)
                    state.SetState(AnsState.Waiting);
            }

            isans = true;
        }
        return isans;
    }
    #endregion
    #region AnsEnd
    protected override void AnsEnd(bool isWin)
    {
        // Ends only from Answering, so a repeated call does nothing. A loss sends null instead of
        // rdata.
        if (state.GetState() != AnsState.Answering)
            return;
        
        GameFacade.Instance.dispatchEvent("IconBtnActive", false);

        RewardData rdd = null;
        if (isWin)
        {
            // The star level comes from the ratio of accumulated remaining time to AllAnsTimer.
            rdata.Star = (StarState)Formula.GetStarLevel(totaltime / answerData.AllAnsTimer);
            rdata.Qdcount = answerData.QAnsCount.Count;
            rdd = rdata;
	    }
        GameFacade.Instance.dispatchEvent("AnsEnd", rdd);
        state.SetState(AnsState.Finish);
    }
    #endregion
    #region AutoAnswer
    public override void AutoAnswer()
    {
        // Submits the first answer as many times as the current question still needs. The final
        // submission calls nextquetion with auto set, which calls this method again, so the chain
        // runs through every remaining question and then ends the round with a win. It has an
        // effect only while the state is Answering.
        int iqc = (int)answerData.QAnsCount[qd.Name];
        for (int i = 0; i < iqc; i++)
        {
            AnsRight((string)qd.Anss[0], true);
        }
    }
    #endregion

    public override void AnsContinue(int m_timer)
    {
        iahandle.Dispose();
        // A value of zero or less restarts the full question time.
        timer = m_timer <= 0 ? qd.timer : m_timer;
        GameFacade.Instance.dispatchEvent("IconBtnActive", true);
        state.SetState(AnsState.Answering);
        alltimer = answerData.AllAnsTimer;
        pretimer = alltimer;
        iahandle.Dispose();
        iahandle.Init(FasheIcon, qd, answerData.Props[qd.Name].Count);
        timerWarn(false);
    }

    #region Update
    public override void Update()
    {
        if (state.GetState() != AnsState.Answering)
            return;
        // Example: with Speed 2, one countdown second passes every half real second.
        _timer -= Time.deltaTime * ansConfig.Speed;
        if (_timer < 0)
        {
            _timer = 1f;
            timer--;

            // The warning is on from 10 down to 2 seconds and off above 10; at 1 or below it keeps
            // its last setting.
            if (timer <= 10 && timer > 1)
            {
                timerWarn(true);
            }
            if (timer > 10)
            {
                timerWarn(false);
            }
            GameFacade.Instance.dispatchEvent("ShowTimeInfo" ,  timer);
            if (timer <= 0)
            {
                AnsEnd(false);
            }
        }
        iahandle.Update();
    }
    protected override void timerWarn(bool isStart)
    {
        GameFacade.Instance.dispatchEvent("TimeWarn", isStart);

    }
    #endregion
    #region AddTimer
    public override void AddTimer(int m_timer)
    {
        if (state.GetState() != AnsState.Answering)
            return;
        timer += m_timer;
       
        GameFacade.Instance.dispatchEvent("ShowTimeInfo", timer);
        if (state.GetState() != AnsState.Answering)
            return;
        // Only positive additions move pretimer and alltimer; a negative value only lowers timer.
        if (m_timer > 0)
        {
            pretimer = alltimer;
            alltimer += m_timer;
        }
    }
    #endregion

    public override void Dispose()
    {
        answerData.Dispose();
        iahandle.Dispose();
    }
    #region Get set
    public override string GetCurrentqd()
    {
        return qd.Name;
    }
    #endregion
    private void FasheIcon(int AnsState)
    {
        IData iddataa = null;
        AnsUIbaseData auidd;
        // 0 launches an answer. 1 launches a prop while any remain for this question, otherwise an
        // answer. Any other value launches a non-answer icon.
        if (AnsState == 0)
        {
            FasheAns(out iddataa, out auidd);
        }
        else if (AnsState == 1)
        {
            if (answerData.Props[qd.Name].Count > 0)
            {
                FasheProp(out iddataa, out auidd);
            }
            else
            {
                FasheAns(out iddataa, out auidd);
            }
        }
        else
        {
            FasheNotAP(out iddataa, out auidd);
        }
        if (iddataa == null)
        {
            Debug.LogError("获取图标出现了错误！");
            return;
        }
        auidd.Icon = iddataa;
        GameFacade.Instance.dispatchEvent("FasheIcon", auidd);
    }
    private void FasheAns(out IData id, out AnsUIbaseData ansdata)
    {
        ansdata = new AnsUIbaseData();
        ansdata.IsPropIcon = false;
        // Range excludes the upper bound, so any answer of the current question can be picked.
        string _name = (string)qd.Anss[UnityEngine.Random.Range(0, qd.Anss.Count)];
        id = (BaseIconData)GameFacade.Instance.GETTableData("IconT", _name);
        indexs++;
        Debug.Log("发射答案！" + indexs);
    }

    private void FasheProp(out IData id, out AnsUIbaseData ansdata)
    {
        ansdata = new AnsPropUIData();
        ansdata.IsPropIcon = true;
        int index = UnityEngine.Random.Range(0, answerData.Props[qd.Name].Count);
        string _name = answerData.Props[qd.Name][index];
        // The picked prop is removed, so each listed prop is launched once.
        answerData.Props[qd.Name].RemoveAt(index);
        id = (PropData)GameFacade.Instance.GETTableData("PropT", _name);
    }
    /// <summary>
    /// 发射普通图标给 排除答案；
    /// </summary>
    private void FasheNotAP(out IData id, out AnsUIbaseData ansdata)
    {
        id = null;
        ansdata = new AnsUIbaseData();
        ansdata.IsPropIcon = false;
        int itcount = GameFacade.Instance.GetTableCount("IconT");
        // Draws random icons until one is not an answer. If qd is null it logs and leaves id null,
        // which FasheIcon then reports.
        while (true)
        {
            BaseIconData idii = (BaseIconData)GameFacade.Instance.GetObjFromIndex("IconT", UnityEngine.Random.Range(0, itcount));
            if (qd == null)
            {
                Debug.LogError("qd is NULL");
                break;
            }
            if (!qd.Anss.Contains(idii.Name))
            {
                id = idii;
                break;
            }
        }
    }

    #region next
    /// <summary>
    /// Shows the first question name, in QAnsCount enumeration order, that still has a positive
    /// count. It returns false when none remains, which callers treat as the round being won or
    /// having no questions.
    /// </summary>
    protected virtual bool nextquetion(bool isautoans = false)
    {
        bool t = false;
        foreach (string _name in answerData.QAnsCount.Keys)
        {
            int qcount = (int)answerData.QAnsCount[_name];
            if (qcount > 0)
            {
                qindex++;
                
                UpdateQD(_name);
                UpdateTimer();
                t = true;
                if (!isautoans)
                {
                        GameFacade.Instance.dispatchEvent("ShowTimeInfo", timer);
                        GameFacade.Instance.dispatchEvent("CurrentQuestionInfo", new object[] {
							        new ArrayList()
							    	{
                            answerData.QAnsCount.Count, qindex, qd.Content,
                            answerData.QAnsCount[qd.Name],
                            qd.AudioQues,
                            qd.AudioNormal
                                    }
                    });
                }
                // The launch schedule is rebuilt for each question, using that question's data and
                // its number of props.
                iahandle.Dispose();
                iahandle.Init(FasheIcon, qd, answerData.Props[qd.Name].Count);
                UpdateOther();
                break;
            }
        }
        if (t && isautoans)
        {
            AutoAnswer();
        }
        return t;
    }
    protected virtual   void UpdateQD(string _name)
    {
        qd = (XmlQuestionData)GameFacade.Instance.GETTableData("QuestionT", _name);
    }
    protected virtual void UpdateOther()
    {
    }
    protected virtual void UpdateTimer()
    {
        // The countdown restarts at the question's own time, while alltimer and pretimer follow
        // the total time of all questions.
        timer = qd.timer;
        alltimer = answerData.AllAnsTimer;
        pretimer = alltimer;
    }
    #endregion
}
