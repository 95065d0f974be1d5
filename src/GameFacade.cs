/*
 * Extends Facade with a quiz session that owns an answer system and a prop system and turns some
 * of their calls into events. The constructor stores the user and table systems and creates and
 * initializes its own EventSystem. It also reads the min and max timers from the LevelT row keyed
 * by FindSisterManager's level index. Init must run next: it sets the static Instance that several
 * methods go through and builds both systems. Update then forwards each frame to whichever systems
 * exist.
 */
using UnityEngine;

/// <summary>
/// 继承现有的外观界面实现具体内容
/// </summary>
public class GameFacade : Facade
{
    //道具系统
    protected BaseAnsSystem ansSystem;
    protected PropSystem propSystem;

    //计算答题用时间
    private float _IconFlyTimer = 100f;
    private float minDuration;
    private float maxDuration;

    public static GameFacade Instance;
	// Use this for initialization
    public GameFacade(UserSystem _userSystem, TableSys _tableSystem)
    {
        NAME = "GameFacade";

        new AnsConfig();

        userSystem = _userSystem;
        tableSystem = _tableSystem;

        gameState = new GameState();


        eventSystem = new EventSystem();
        eventSystem.Init();

        
        // A missing row makes GETTableData return null, and the next line then throws
        // NullReferenceException.
        XmlLevelData level = (XmlLevelData)GETTableData("LevelT", FindSisterManager.Instance.levelindex.ToString());
        minDuration = (float)level.mintimer;
        maxDuration = (float)level.maxtimer;
    }

    public GameState gameState { get; private set; }

    public int PropState { get; set; }

    /// <summary>
    /// 设置计时器
    /// </summary>
    public float IconFlyTimer
    {
        get
        {
            // The first NewUserAnsNum questions use the fixed value: 100 unless set. After that,
            // each read draws a new random value between the level's min and max, inclusive.
            if (userSystem.GetQIndex() < userSystem.NewUserAnsNum)
            {
                return _IconFlyTimer;
            }
            else
            {
                return UnityEngine.Random.Range(minDuration, maxDuration);
            }
        }
        set
        {
            _IconFlyTimer = value;
        }
    }

    #region 自动道具相关操作
    /// <summary>
    /// 播放自动答题过程特效
    /// </summary>
    public void PlayAutoEff()
    {
        // Goes through the static Instance, so it needs Init to have run.
        Instance.dispatchEvent("AutoAnsQD", ansSystem.GetCurrentqd());
    }
    /// <summary>
    /// 自动答题道具使用
    /// </summary>
    public void AutoAnswer()
    {
        Instance.dispatchEvent("AUTOANS", ansSystem.GetCurrentqd());
        ansSystem.AutoAnswer();
    }
    #endregion

    #region 试题系统相关方法
    ///<summary>
    /// 试题初始化
    ///</summary>
    public void InitQuestion()
    {
        ansSystem.AnsInit();
        Instance.dispatchEvent("ReafrashProp", null);
    }
    /// <summary>
    /// 试题开始作答
    /// </summary>
    public void AnsStart()
    {
        ansSystem.AnsStart();
    }
    /// <summary>
    /// 判断作答结果
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public bool AnsRight(string _name)
    {
        bool flag = ansSystem.AnsRight(_name, false);

        return flag;
    }
    /// <summary>
    /// 选择继续作答
    /// </summary>
    /// <returns></returns>
    public bool AnsContinue(int timer, int _coins = 100)
    {
        // Coins are charged only when the balance covers the cost. With 150 coins and a cost of
        // 100, AddCoins(-100) leaves 50, fires ShowCoinsInfo, resumes with 0 and returns true.
        // With 80 coins nothing changes and the result is false.
        bool isGet = userSystem.GetCoins() >= _coins;

        if (isGet)
        {
            AddCoins(-_coins);
            ansSystem.AnsContinue(0);
        }
        return isGet;
    }

    /// <summary>
    /// 增加作答时间
    /// </summary>
    public void AddTimer(int _timer)
    {
        ansSystem.AddTimer(_timer);
    }
    #endregion


    /// <summary>
    /// 使用战斗状态的休息非答题状态消耗的道具
    /// </summary>
    /// <returns></returns>
    public bool UsingProp(string _name)
    {
        return propSystem.UsingProp(_name);
    }
    /// <summary>
    /// 添加指定数量的道具
    /// </summary>
    /// <param name="_Props"></param>
    public void AddProps(string _Props)
    {
        userSystem.AddProps(_Props);
        // The prop system is refreshed before ReafrashProp fires, so listeners read the updated
        // counts.
        PRefrash();
        dispatchEvent("ReafrashProp", null);
    }
    /// <summary>
    /// 初始化道具的信息
    /// </summary>
    public void PRefrash()
    {
        propSystem.refrash();
    }
    /// <summary>
    /// 获得道具的数量
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public int GetPropCount(string _name)
    {
        return propSystem.GetPropCount(_name);
    }
    /// <summary>
    /// 获得道具的百分比
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public float GetPropPercent(string _name)
    {
        return propSystem.GetPropPercent(_name);
    }

    public override void Dispose()
    {
        // The base call disposes the event system first; after that, ansSystem is disposed and
        // Instance is cleared.
        base.Dispose();
        ansSystem.Dispose(); ansSystem = null;
        Instance = null;
    }

    public override void Update()
    {
        if (ansSystem != null)
            ansSystem.Update();
        if (propSystem != null)
            propSystem.Update();
    }



    public override void Init()
    {
        Instance = this;
        //新手答题系统
        ansSystem = new NewUserSys(userSystem, tableSystem.GetTable("NewUserQTC"));
        propSystem = new PropSystem();
        propSystem.Init();
        ansSystem.Init();
    }


    public string GetCurrentqd()
    {
        return ansSystem.GetCurrentqd();
    }
}
