/*
 * Owns the game's configuration tables and routes lookups to them by table name. InitSub builds
 * all eight tables, loads each from its fixed path under Config, and only then invokes the
 * callback. The lookup methods take the table name first and pass the remaining arguments on. They
 * cover six tables, while GetTCtrl also reaches the new-user and rank tables.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using DG.Tweening;

public class TableSystem : BaseHandle
{
    private IconT icontable;
    private QuestionT questiontable;
    private IconPosT iconpostable;
    private LevelT leveltable;
    private EmpiriticalT empiriticaltable;
    public PropT propT { private set; get; }
    public RankT rankT { private set; get; }
    NewUserQTC newUserQTC;
    public TableSystem()
    {
        NAME = "TableSystem";
    }
    protected override void InitSub(UnityAction InitCallBack = null)
    {
        icontable = new IconT();
        questiontable = new QuestionT();
        iconpostable = new IconPosT();
        leveltable = new LevelT();
        empiriticaltable = new EmpiriticalT();
        propT = new PropT();
        newUserQTC = new NewUserQTC();
        rankT = new RankT();
        icontable.Initional("Config/Icons");
        questiontable.Initional("Config/Question");
        iconpostable.Initional("Config/IconPosConfig");
        leveltable.Initional("Config/LevelConfig");
        empiriticaltable.Initional("Config/exp");
        propT.Initional("Config/PropT");
        newUserQTC.Initional("Config/NewUserQuestions");
        rankT.Initional("Config/ranktable");
        // Runs after all eight Initional calls have returned.
        if (InitCallBack!=null)
            InitCallBack();
    }

    public override void Dispose()
    {
        // None of the lookup methods check for null, so calling one on a cleared table after
        // Dispose throws NullReferenceException.
        icontable = null;
        questiontable = null;
        iconpostable = null;
        leveltable = null;
        empiriticaltable = null;
        propT = null;
    }
    /// <summary>
    /// 获取游戏配置表的数据
    /// </summary>
    /// <param name="dat">parms[0]为配置表,后面的数据格式取决于具体配置表</param>
    /// <returns>Object</returns>
    public object GETTableData(params object[] dat)
    {
        // dat must hold at least the table name; an empty call throws here. The rest is shifted
        // down, e.g. ("QuestionT", "2abc") passes ["2abc"].
        string NAME = (string)dat[0];
        object[] data = new object[dat.Length - 1];
        for (int i = 0; i < data.Length; i++)
            data[i] = dat[i + 1];
        switch (NAME)
        {
            case "IconT": return icontable.GetSingleObj(data);
            case "QuestionT": return questiontable.GetSingleObj(data);
            case "IconPosT": return iconpostable.GetSingleObj(data);
            case "EmpiriticalT": return empiriticaltable.GetSingleObj(data);
            case "LevelT": return leveltable.GetSingleObj(data);
            case "PropT": return propT.GetSingleObj(data);
            // Names outside these six, including NewUserQTC and RankT, return null.
            default: return null;
        }
    }
    public object[] GETTableDatas(params object[] dat)
    {
        string NAME = (string)dat[0];
        // Same shift as GETTableData: ("QuestionT", 3) asks the question table for items with
        // TitleIndex 3.
        object[] data = new object[dat.Length - 1];
        for (int i = 0; i < data.Length; i++)
            data[i] = dat[i + 1];
        switch (NAME)
        {
            case "IconT": return icontable.GetMuticalObj(data);
            case "QuestionT": return questiontable.GetMuticalObj(data);
            case "IconPosT": return iconpostable.GetMuticalObj(data);
            case "EmpiriticalT": return empiriticaltable.GetMuticalObj(data);
            case "LevelT": return leveltable.GetMuticalObj(data);
            case "PropT": return propT.GetMuticalObj(data);
            default: return null;
        }
    }
    /// <summary>
    /// 错误返回-1
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public int GetTableCount(string _name)
    {

        switch (_name)
        {
            case "IconT": return icontable.GetTableCount();
            case "QuestionT": return questiontable.GetTableCount();
            case "IconPosT": return iconpostable.GetTableCount();
            case "EmpiriticalT": return empiriticaltable.GetTableCount();
            case "LevelT": return leveltable.GetTableCount();
            case "PropT": return propT.GetTableCount();
            // Unknown names return -1 instead of throwing.
            default: return -1;
        }
    }
    public object GetObjFromIndex(string _name, int _index)
    {
        switch (_name)
        {
            case "IconT":return icontable.GetObjFromIndex(_index);
            case "QuestionT":return questiontable.GetObjFromIndex(_index);
            case "IconPosT":return iconpostable.GetObjFromIndex(_index);
            case "EmpiriticalT":return empiriticaltable.GetObjFromIndex(_index);
            case "LevelT":return leveltable.GetObjFromIndex(_index);
            case "PropT":return propT.GetObjFromIndex(_index);
            default: return null;
        }
    }
    /// <summary>
    /// 根据难度和主题序号返回某主题,如果没有因对的主题则返回空
    /// </summary>
    /// <param name="data"></param>
    /// <param name="diffy"></param>
    /// <returns></returns>
    public object[] GetQIDiffitulty(object data,int diffy)
    {
        List<object> retobjs=new List<object>();
        // data is wrapped as the single query argument, so for the question table it must be a
        // boxed int theme index.
        object[] obj = questiontable.GetMuticalObj(data);
        // A theme with no questions gives null, but a theme whose questions all have another
        // difficulty gives an empty array.
        if (obj == null || obj.Length==0)
            return null;
        for (int i = 0; i < obj.Length; i++)
        {
            QuestionsData qd = (QuestionsData)obj[i];
            // E.g. theme 3 and diffy 2 keep only theme-3 questions whose difficulty is 2.
            if (qd.difficulty == diffy)
                retobjs.Add(qd);
        }
        return retobjs.ToArray();
    }


    public BaseTableCtrl GetTCtrl(string _name)
    {
        // The only lookup that covers all eight tables; any other name returns null.
        switch (_name)
        {
            case "IconT": return icontable;
            case "QuestionT": return questiontable;
            case "IconPosT": return iconpostable;
            case "EmpiriticalT": return empiriticaltable;
            case "LevelT": return leveltable;
            case "PropT": return propT;
            case "NewUserQTC":return newUserQTC;
            case "RankT":return rankT;
        }
        return null;
    }
}
