/*
 * Owns the game's configuration tables and hands them out by name or by message id. The
 * constructor only creates the handlers with their resource paths and registers the ids. Init must
 * then run to load every table, in a fixed order, before lookups return data. GetTable serves
 * eight names, while CallMethod answers five ids and writes the chosen table into the given
 * BehaviorState.
 */
using UnityEngine;
using UnityEngine.Events;
/// <summary> 
/// 取表壹段
/// </summary>
public class TableSys : NotUIBehavior,IHandle
{
    private LevelTHandle Level;
    private PropTHandle Propt;
    private QuestionTHandle Quest;
    private IconTHandle ICont;
    private ExpTHandle expconfig;
    private SimulationUserTHandle SimulationUserT;
    private RankTHandle rank;
    private NewUserQTHandle newUserQTC;
    public TableSys()
    {
        Level = new LevelTHandle("Config/LevelConfig");
        Propt = new PropTHandle("Config/PropT");
        Quest = new QuestionTHandle("Config/Question");
        ICont = new IconTHandle("Config/Icons");
        expconfig= new ExpTHandle("Config/exp");
        SimulationUserT = new SimulationUserTHandle("Config/SimulationUserTable");
       
        rank= new RankTHandle("Config/ranktable");
        newUserQTC= new NewUserQTHandle("Config/NewUserQuestions");
        // Registers the ids CallMethod answers; each one here has a matching case below.
        InitID();
    }
    public void Init(UnityEngine.Events.UnityAction callback = null)
    {

        Level.Init();
        Propt.Init();
        Quest.Init();
        ICont.Init();
        expconfig.Init();
        SimulationUserT.Init();
        rank.Init();
        newUserQTC.Init();
        // The callback runs only after all eight tables have loaded, since each table's Init loads
        // synchronously.
        if (callback != null)
            callback();
    }

    public void Dispose(UnityEngine.Events.UnityAction callback = null)
    {
    }

    public ITableHandle GetTable(string _name)
    {
        // Names are matched exactly and case-sensitively.
        ITableHandle it = null;
        switch (_name)
        {
            case "LevelT":
                it = Level;
                break;
            case "PropT":
                it = Propt;
                break;
            case "QuestionT":
                it = Quest;
                break;
            case "IconT":
                it = ICont;
                break;
            case "ExpT":
                it = expconfig;
                break;
            case "SimulationUserT":
                it = SimulationUserT;
                break;
            case "RankT":
                it = rank;
                break;
            case "NewUserQTC":
                it = newUserQTC;
                break;
            default:
                break;
        }
        // Unknown names return null, so callers must check the result.
        return it;
    }
    public void Update()
    {
    }

    protected override void InitID()
    {
        IDs.Add(4001);
        IDs.Add(4003);
        IDs.Add(4002);
        IDs.Add(4004);
        IDs.Add(4006);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        object o = null;
        switch (id)
        {
            case 4001:
                o = Propt;
                break;
            case 4003:
                o = Level;
                break;
            case 4002:
                o = Quest;
                break;
            case 4004:
                o = ICont;
                break;
            case 4006:
                o = expconfig;
                break;
            default:
                break;
        }
        // An unknown id still sets BehaviorData, to null, whenever BS is given.
        if (BS != null)
            BS.BehaviorData = o;
    }
}
