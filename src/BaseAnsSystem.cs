/*
 * Builds the question set for a round and tracks answers to it. AnswerData draws random questions
 * from GameFacade by type and by difficulty from Formula, skips repeats, and for each accepted
 * question records its remaining answer count, its icons in both directions, random props, and
 * adds its timer to a running total. AnsRight then counts answers down per question.
 * CreateQuestions only picks names into Ques, which SetQuestions can later turn into full data.
 * BaseAnsSystem owns one AnswerData and exposes its queries only while the game state is active.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public abstract class AnsSystem : BaseAnsSystem
{
}

//区分各个工厂模式配置的数据。
//每一个工厂不一样。
//首先是英雄配置。
public class AnswerData: AnsDHandle
{
    /// <summary>
    /// key 问题名字sysid
    /// value  集合 Anshashtable的key
    /// </summary>
    protected Dictionary<string, List<string>> AllQAnsIcon=new Dictionary<string, List<string>>();
    /// <summary>
    /// Reverse of AllQAnsIcon: icon key to the names of the questions that use it, with no repeated
    /// names.
    /// </summary>
    protected Dictionary<string, List<string>> Answers = new Dictionary<string, List<string>>();
    /// <summary>
    /// Index to question name, filled by CreateQuestions with keys 0 to QNumber-1; it holds no icon
    /// or count data.
    /// </summary>
    private Dictionary<int, string> Ques;
    public AnswerData( ):base()
    {
        // Values are boxed ints, unboxed again in AnsRight and GetqdCount.
        QAnsCount = new Hashtable();
        Props = new Dictionary<string, List<string>>();
    }
    public int AllAnsTimer{get;protected set;}
    /// <summary>
    /// 每个问题的回答量。
    /// </summary>
    public Hashtable QAnsCount { get;protected set; }
    /// <summary>
    /// 问题的道具集
    /// </summary>
    public Dictionary<string, List<string>> Props{get;protected set;}
    /// <summary>
    /// Ques and AllAnsTimer are left untouched here.
    /// </summary>
    public void Dispose() 
    {
        AllQAnsIcon.Clear();
        QAnsCount.Clear();
        Answers.Clear();
        Props.Clear();
    }
    public virtual void SetQuestion(int grade)
    {
        Debug.Log("题目开始生成");
        AllAnsTimer = 0;//总计时需要清零。
        int qc = Formula.QuestionRandomNum(grade);//有限定grade决定，通过该函数获取具体数量。

        int i = 0;
        // i only advances when a new question is accepted, so empty lookups and repeats are
        // retried without counting.
        while (i < qc)
        {
            int qdiff = Formula.QuestionDiffiulty(grade);//计算题目的diff值。
            // The integer Range excludes its upper bound, so the type is 1 to 10.
            int qtype = UnityEngine.Random.Range(1, 11);
            object[] allqinfos =  GameFacade.Instance.GetQIDiffitulty(qtype, qdiff);
            if (allqinfos == null || allqinfos.Length == 0) 
            {
              
                continue;
            }
            QuestionsData qdata = (QuestionsData)(allqinfos[UnityEngine.Random.Range(0,allqinfos.Length)]);
          
            //这里判断重复。
            if (QAnsCount.ContainsKey(qdata.Name))
            {
                continue;
               
            }else
            {
                SetIcon(qdata);
                i++;
            }
        }
        // If no accepted question resolved any icon, generation runs again; names already in
        // QAnsCount stay and are skipped as repeats.
        if (AllQAnsIcon.Count == 0) { SetQuestion(grade); }
    }

    /// <summary>
    /// Icons and counts are recorded before props.
    /// </summary>
    protected virtual  void SetIcon(QuestionsData QI) 
    {
        SetQuesIcon(QI);
        SetPropIcon(QI); 
    }
    protected virtual void SetQuesIcon (QuestionsData QI) 
    {
        AllAnsTimer += QI.timer;
        //记录该恶问题的正确次数。
        QAnsCount[QI.Name] = QI.ansCount;
        //对于每个资源部分：
        var icons = (string[])QI.Anss.ToArray(typeof(string));
        for (int i = 0; i < icons.Length; i++)
        {
            IData icondata = (IData)GameFacade.Instance.GETTableData("IconT", icons[i]);
            // Keys with no IconT entry are skipped and appear in neither map.
            if (icondata == null)
            {
                continue;

            }
            //1 增加到answer列表中。
            if (!Answers.ContainsKey(icons[i]))
            {
                Answers[icons[i]] = new List<string>();
            }
            if (!Answers[icons[i]].Contains(QI.Name))
            {
                Answers[icons[i]].Add(QI.Name);
            }
            //2  将问题（icons） 记录再这张表中。讲数据写入到对应的问题中（对应关系）
            if (!AllQAnsIcon.ContainsKey(QI.Name))
            {
                AllQAnsIcon[QI.Name] = new List<string>();
            }//往每个问题列表中添加数据。
            // Unlike Answers, this list is not checked, so a key listed twice in Anss is stored
            // twice for the question.
            AllQAnsIcon[QI.Name].Add((icons[i]));
        }
    }
    /// <summary>
    /// 道具部分
    /// </summary>
    /// <param name="QI"></param>
    protected virtual void SetPropIcon(QuestionsData QI) 
    {
        //获取问题拥有的道具数量。
        if (!Props.ContainsKey(QI.Name))
        {
            Props[QI.Name] = new List<string>();
        }
        // Clearing means a question set again gets a new prop list rather than a longer one.
        Props[QI.Name].Clear();
        int count = Formula.GetPropCount(QI.ansCount);
        for (int i = 0; i < count; i++)
        {
            //然后随机得到三个道具。
            int index = Mathf.Min(3, UnityEngine.Random.Range(0, 5));
            PropData prop = (PropData)GameFacade.Instance.GetObjFromIndex("PropT", index);
            Props[QI.Name].Add(prop.Name);
        }
    }
    /// <summary>
    /// 回答题目
    /// 返回 0 : 正常回答。
    /// 1：回答最后一次答案，需要播动画。
    /// 2：已经回答完成，但出现回答。
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public int AnsRight(string _name)
    {
        // Example: a count of 2 becomes 1 and returns 0; 1 becomes 0 and returns 1; a count
        // already 0 or an unknown name returns 2 with nothing changed.
        int result = 2;
        if (QAnsCount.ContainsKey(_name))
        {
           int qCount=  (int)QAnsCount[_name];
           if (qCount <= 0) return result;
           qCount = Mathf.Max(0,qCount-1);
           QAnsCount[_name] = qCount;
            result = 0;
            if (qCount <= 0)
            {
                result = 1;
            }
        }
        return result;
    }

    public int GetqdCount(string qname)
    {
        // An unknown name returns -1 and logs an error.
        int count = -1;
        if (QAnsCount.ContainsKey(qname))
        {
            count = (int)QAnsCount[qname];
        }
        else
        {
            Debug.LogError("题目不存在！，请重新检查");
        }
       return count;
    }
    /// <summary>
    /// 获取题目集合。
    /// </summary>
    /// <returns></returns>
    public string[] GetQds()
    {
        // Only questions with at least one resolved icon are keys here, so a question whose icons
        // all failed is counted in QAnsCount but not returned.
        List<string> names = new List<string>(AllQAnsIcon.Keys);
        return names.ToArray();
    }

    //========= 以下是对于答题模式，游戏需求。
    /// <summary>
    /// 根据指定数量创建对应的指定等级的题目。
    /// </summary>
    /// <param name="grade"></param>
    /// <param name="QNumber"></param>
    public void CreateQuestions( int grade, int QNumber)
    {
        if (Ques == null)
        {
            Ques = new Dictionary<int, string>();
        }
        Ques.Clear();
        int i = 0;
        while (i < QNumber)
        {
            int qdiff = Formula.QuestionDiffiulty(grade);//计算题目的diff值。
            int qtype = UnityEngine.Random.Range(1, 11);
            object[] allqinfos = GameFacade.Instance.GetQIDiffitulty(qtype, qdiff);
            if (allqinfos == null || allqinfos.Length == 0)
            {

                continue;
            }
            QuestionsData qdata = (QuestionsData)(allqinfos[UnityEngine.Random.Range(0, allqinfos.Length)]);
            
            // Repeats are found by value, because keys are just the order of picking.
            if (Ques.ContainsValue(qdata.Name))
            {
                continue;
            }
            else
            {
                Ques[i] = qdata.Name;
                i++;
            }
        }
        if (Ques.Count == 0) { CreateQuestions(grade,QNumber); }
    }
    /// <summary>
    /// 设置已经创建的题目信息。
    /// </summary>
    /// <param name="data"></param>
    public void SetQuestions(object data) 
    {
        // Expects a dictionary shaped like Ques; only its values are used, and names already in
        // QAnsCount are skipped.
        var quess = (Dictionary<int, string>)(data);
        AllAnsTimer = 0;
        foreach (var item in quess.Values)
        {
            QuestionsData qdata =(QuestionsData) GameFacade.Instance.GETTableData("QuestionT", item);
            if (!QAnsCount.ContainsKey(qdata.Name))
            {
                SetIcon(qdata);
            }
        }
    }
}
/// <summary>
/// 负责游戏逻辑层服务
/// </summary>
public abstract class BaseAnsSystem :ISystem, AnsSHandle
{
    #region Members
    protected AnsConfig ansConfig;
    private Dictionary<string, List<ICONState>> icons;
    protected RewardData rdata;
    protected AnswerData answerData;
    protected GameState state;
    protected int timer; 
    #endregion
    protected int LevelIndex { get; set; }
    public abstract void AnsStart();
    public abstract bool AnsRight(string _name,bool isauto=false);
    public abstract void AutoAnswer();
    public abstract void AddTimer(int _timer);
    public abstract void AnsContinue(int timer);
    public abstract void AnsInit();
    public abstract string GetCurrentqd();
    public BaseAnsSystem()
    {
        // Each system gets its own answer data rather than sharing one.
        answerData = new AnswerData();
        // The static field is set by the most recent AnsConfig constructor, so it is null here
        // unless an AnsConfig was built first.
        ansConfig = AnsConfig.ansConfig;
        LevelIndex = FindSisterManager.Instance.levelindex;
    }
    protected abstract void AnsEnd(bool isWin); /* :等待子类实现。 */
    protected virtual void timerWarn(bool isStart) { }


    public string[] GetQds()
    {
        // Returns null before the round starts, after it finishes, or when no state is set.
        if (state == null||state.GetState()== AnsState.UnStart || state.GetState() == AnsState.Finish) return null;
        return answerData.GetQds();
    }

    public int GetqdCount(string _name)
    {
        // Returns -1 in the same inactive states, matching the unknown-name result of AnswerData.
        if (state == null ||state.GetState() == AnsState.UnStart || state.GetState() == AnsState.Finish) return -1;
        return answerData.GetqdCount(_name);
    }

    public void CreateIcon(object data)
    {

    }
    public void SetIcon(object data)
    {

    }
}
