/*
 * Holds the player profile (grades, coins, experience, props, rank and remote race counts) in an
 * FUserData stored as local XML and mirrored to a Bmob user record. InitSub seeds every prop at
 * zero, loads the local file, then registers and logs in; LoginSuccess reconciles local and server
 * data by comparing version numbers. Save always writes locally, and when asked it increments
 * Version and pushes the whole profile through UpdateInfo. Level-ups run from AddEmpiricalValue
 * through AddGrade and AddGradeReward, which dispatch facade events with the reward list. Most
 * members dereference userdata without a check, so InitSub must have run and Dispose must not
 * have.
 */
using UnityEngine;
using System.Collections;
using System;
using cn.bmob.io;
using System.Reflection;
using System.Text;
using System.Collections.Generic;

public class UserSystem : BaseHandle,NewUserQIndex,IRankHandle
{
    #region 数据表交换
    /// <summary>
    /// Only the TableSys constructor fills these table handles; with the parameterless constructor
    /// they stay null, and InitSub, GetEmpirical and the rank lookups would fail.
    /// </summary>
    private ITableHandle rankt;
    private ITableHandle propt;
    private ITableHandle expt;
    #endregion
    private BmobMgr bmobm;

    public UserSystem()
    {
        NAME = "UserSystem";
    }
    public UserSystem(TableSys _tableSystem)
    {
        this.NAME = "UserSystem";

        rankt = _tableSystem.GetTable("RankT");
        propt = _tableSystem.GetTable("PropT");
        expt = _tableSystem.GetTable("ExpT");

    }
    #region 用户数据更新
    public FUserData userdata { get; private set; }
    #endregion
    protected override void InitSub(UnityEngine.Events.UnityAction InitCallBack = null)
    {
        bmobm = BmobMgr.Instance;
        userdata = new XmlUserData();
        int PropCount = propt.GetTableCount();
        for (int i = 0; i < PropCount; i++)
        {
            IData propData = ((IData)propt.GetObjFromIndex(i));
            string state_name = (string)propData.GetValue("Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance);
            int Serial_num = (int)propData.GetValue("SerialNum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance);
            // Each prop is seeded twice, by name and by serial number, before the local file
            // loads, so saved counts override these zeros.
            userdata.UpdatePropS(state_name, 0);
            userdata.UpdatePropS(Serial_num, 0);
        }

        //尝试从本地加载数据
        userdata.Initional(Application.persistentDataPath + "/UserData.xml");

        // This runs after the local load, so LoginSuccess compares the server version against the
        // version read from disk.
        ConnectServer();
        if (InitCallBack != null)
        {
            InitCallBack();
        }

    }
    private void ConnectServer()
    {
        try
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
            // login is passed for both callback arguments, so a login attempt follows the
            // registration request either way; exceptions here are discarded and start-up
            // continues offline.
            bmobm.UserRegist(GameData.autoAccount, GameData.autoPassword, login, login);
        }
        catch { }
    }
    //初始化的时候调用
    private void login()
    {
        bmobm.UserLogin(GameData.autoAccount, GameData.autoPassword, LoginFailed, LoginSuccess);
    }
    //登录成功更新数据
    private void LoginSuccess()
    {
        Debug.Log("Bmob连接成功连接");
        // When local data is as new as the server record or newer, the local profile is pushed
        // as-is and nothing is pulled.
        if (userdata.Version >= bmobm.userData.version.Get())
        {
            UpdateInfo();
            return;
        }

        string pstr = null;
        bool isUpdate = false;
        // For each field, XmlTool.SetObjValue runs one of two callbacks: the first copies the
        // local value to the server object and sets isUpdate, the second copies the server value
        // into local data.
        XmlTool.SetObjValue(bmobm.userData.division, () => {
            isUpdate = true;
            bmobm.userData.division = userdata.RankIndex;
        }, () => userdata.RankIndex = bmobm.userData.division.Get());
        XmlTool.SetObjValue(bmobm.userData.level, () => {
            isUpdate = true;
            bmobm.userData.level = userdata.LevelAIndex;
        }, () => userdata.LevelAIndex = Mathf.Max(1, bmobm.userData.level.Get()));
        XmlTool.SetObjValue(bmobm.userData.grade, () => {
            isUpdate = true;
            bmobm.userData.grade = userdata.Grades;
        }, () => userdata.Grades = bmobm.userData.grade.Get());
        XmlTool.SetObjValue(bmobm.userData.coin, () => {
            isUpdate = true;
            bmobm.userData.coin = userdata.Coins;
        }, () => userdata.Coins = bmobm.userData.coin.Get());
        XmlTool.SetObjValue(bmobm.userData.exp, () => {
            isUpdate = true;
            bmobm.userData.exp = (int)userdata.EmpiricalValue;
        }, () => userdata.EmpiricalValue = bmobm.userData.exp.Get());
        XmlTool.SetObjValue(bmobm.userData.version, () => {
            isUpdate = true;
            bmobm.userData.version = userdata.Version;
        }, () => userdata.Version = Mathf.Max(1, bmobm.userData.version.Get()));
        XmlTool.SetObjValue(bmobm.userData.fight, () => {
            isUpdate = true;
            bmobm.userData.fight = userdata.RemoteRaceNum;
        }, () => userdata.RemoteRaceNum = bmobm.userData.fight.Get());
        XmlTool.SetObjValue(bmobm.userData.win, () => {
            isUpdate = true;
            bmobm.userData.win = userdata.RemoteRaceWinNum;
        }, () => userdata.RemoteRaceWinNum = bmobm.userData.win.Get());

        XmlTool.SetObjValue(bmobm.userData.prop, () => { isUpdate = true; }, () =>
        {
            pstr = bmobm.userData.prop;
        });
        userdata.EngineId = int.Parse(GameData.lasName);
        // The prop string uses "index_count" pairs joined by '-': "3_2-5_0-" sets prop 3 to 2 and
        // prop 5 to 0, and the empty trailing piece is skipped because it doesn't split into two
        // parts.
        if (pstr != null)
        {
            string[] ss = pstr.Split('-');
            for (int i = 0; i < ss.Length; i++)
            {
                string[] css = ss[i].Split('_');
                if (css.Length != 2)
                {
                    continue;
                }
                int index = -1;
                bool b = int.TryParse(css[0], out index);
                if (!b)
                {
                    continue;
                }
                userdata.UpdatePropS(PropFactory.GetPropName(index), int.Parse(css[1]));
                userdata.UpdatePropS(index, int.Parse(css[1]));
            }
        }
        // If any field went from local to the server, Save(true) bumps Version and pushes the
        // merged profile; otherwise only the local file is rewritten.
        Save(isUpdate);
    }
    private void LoginFailed()
    {
        XmlTool.SetObjValue(bmobm.userData.level, () => { bmobm.userData.name = userdata.Name; }, null);
    }
    private void UpdateInfo()
    {
        try
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
            bmobm.userData.division = userdata.RankIndex;
            bmobm.userData.level = userdata.LevelAIndex;
            bmobm.userData.name = userdata.Name;
            bmobm.userData.grade = userdata.Grades;
            bmobm.userData.coin = userdata.Coins;
            bmobm.userData.exp = (int)userdata.EmpiricalValue;
            bmobm.userData.version = userdata.Version;
            bmobm.userData.win = userdata.RemoteRaceWinNum;
            bmobm.userData.fight = userdata.RemoteRaceNum;
            // Win percentage is truncated to a whole number, e.g. 7 wins in 20 races gives 35;
            // with no races it is 0.
            int winper = userdata.RemoteRaceNum <= 0 ? 0 : (int)((float)userdata.RemoteRaceWinNum / userdata.RemoteRaceNum * 100);
            bmobm.userData.winpercent = winper;

            StringBuilder sb = new StringBuilder();
            // Builds the same "index_count-" string that LoginSuccess parses; names PropFactory
            // can't map to an index are left out.
            foreach (var item in userdata.PropsState)
            {
                int index = PropFactory.GetPropIndex(item.Key);
                if (index < 0)
                {
                    continue;
                }
                sb.Append(index.ToString());
                sb.Append("_");
                sb.Append(item.Value.ToString());
                sb.Append("-");
            }
            bmobm.userData.prop = sb.ToString();
            bmobm.updateData(null, null);
        }
        catch { }
    }
    public override void Dispose()
    {
        userdata = null;
    }
    public string GetName()
    {
        if (userdata != null)
        {
            return userdata.Name;
        }
        return string.Empty;
    }
    public int GetGrade()
    {
        if (userdata != null)
        {
            return userdata.Grades;
        }
        return -1;
    }
    public int GetCoins()
    {
        if (userdata != null)
        {
            return userdata.Coins;
        }
        return -1;
    }
    /// <summary>
    /// Returns progress through the current level as a fraction from 0 to 1. Grade 0 or below
    /// returns 0 and grade 100 or above returns 1. Otherwise, with AllEmpirical 100 for the current
    /// grade, 200 for the next and 150 experience, emp is (200-150)/(200-100)=0.5 and 0.5 is
    /// returned.
    /// </summary>
    public float GetEmpirical()
    {
        IData curlevel = (IData)expt.GetObjFromKey(userdata.Grades.ToString());
        IData nextLevel = (IData)expt.GetObjFromKey((userdata.Grades + 1).ToString());
        double curempiical = 0;
        double nextempiral = 0.001f;
        float emp = 0;
        if (userdata.Grades <= 0)
        {
            emp = 1.0f;
        }
        else if (userdata.Grades >= 100)
        {
            emp = 0;
        }
        else
        {
            Debug.Log("等级：" + userdata.Grades);
            curempiical = (double)curlevel.GetValue("AllEmpirical", BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Instance);
            nextempiral = (double)nextLevel.GetValue("AllEmpirical", BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Instance);
            emp = (float)((nextempiral - userdata.EmpiricalValue) / (nextempiral - curempiical));
        }
        return 1 - emp;
    }

    public bool IsGuide
    {
        get { return userdata == null ? false : userdata.IsGuide; }
        set
        {
            if (userdata != null)
            {
                userdata.IsGuide = value;
            }
        }
    }

    public string[] GetPropsName()
    {
        // Returns null, not an empty array, when no props are recorded.
        if (userdata.PropsState.Count > 0 && userdata.PropsState.Count > 0)
        {
            List<string> templist = new List<string>(userdata.PropsState.Keys);
            return templist.ToArray();
        }
        return null;
    }
    public int GetPropNum(string _name)
    {
        if (userdata.PropsState.ContainsKey(_name))
        {
            return userdata.PropsState[_name];
        }
        return -1;
    }

    /// <summary>
    /// Saves with a server push after at most one level-up has been applied.
    /// </summary>
    public void AddEmpiricalValue(float _value)
    {
        userdata.EmpiricalValue += _value;
        AddGrade(userdata.EmpiricalValue);
        Save(true);
    }
    /// <summary>
    /// The argument is not read; the threshold test uses userdata.EmpiricalValue. At most one grade
    /// is gained per call even if experience passes several thresholds, and alist stays null when
    /// no level-up happens.
    /// </summary>
    public void AddGrade(object data)
    {
        EmpData tab = (EmpData)GameFacade.Instance.GETTableData("ExpT", (userdata.Grades + 1).ToString());
        ArrayList alist = null;
        if (tab != null)
        {
            double allempiral = tab.AllEmpirical;
            if (userdata.EmpiricalValue >= allempiral)
            {
                userdata.Grades++;
                int cold = tab.RewardCoins;
                // AddCoins already saves locally, before the reward props are added.
                AddCoins(cold);
                alist = AddGradeReward(tab);
            }
            Debug.Log("AddGrade");
        }
        GameFacade.Instance.dispatchEvent("AddGradeEvent", new object[] { alist });
    }
    protected ArrayList AddGradeReward(EmpData reward)
    {
        int rewardpropnum = reward.RewardPropsNum;
        ArrayList arrlist = new ArrayList();
        // Random.Range with int arguments excludes the upper bound, so both picks fall in
        // 1..PropCount and the loop repeats until the second differs from the first.
        int propone = UnityEngine.Random.Range(1, PropFactory.GetPropCount() + 1);
        int proptwo;
        do
        {
            int temp = UnityEngine.Random.Range(1, PropFactory.GetPropCount() + 1);
            if (temp != propone)
            {
                proptwo = temp;
                break;
            }
        } while (true);
        int num = 0;
        for (int i = 0; i < rewardpropnum; i++)
        {
            string name;
            // Either 1 or 2, choosing between the two picked props for items after the first two.
            int type = UnityEngine.Random.Range(1, 3);
            // The first item is always propone and the second proptwo; from the third on, each is
            // chosen at random. For 4 reward items: propone, proptwo, then two random picks.
            if (num > 1)
            {
                if (type == 1)
                {
                    name = PropFactory.GetPropName(propone);
                    UnityEngine.Debug.Log(propone + "oneprop" + name);
                }
                else
                {
                    name = PropFactory.GetPropName(proptwo);
                    UnityEngine.Debug.Log(proptwo + "twoprop" + name);
                }
            }
            else
            {
                if (num == 0)
                {
                    name = PropFactory.GetPropName(propone);
                }
                else
                {
                    name = PropFactory.GetPropName(proptwo);
                }

                num++;
            }
            userdata.AddPropsState(name);
            arrlist.Add(name);
        }
        // The EmpData goes in at index 0 because the popup reads the row there and prop names from
        // index 1.
        arrlist.Insert(0, reward);
        GameFacade.Instance.PRefrash();
        GameFacade.Instance.dispatchEvent("ReafrashProp", null);
        return arrlist;
    }
    public void AddCoins(int _Coins)
    {
        userdata.Coins += _Coins;
        Save();
    }

    public void AddProps(string _Prop)
    {
        userdata.AddPropsState(_Prop);
    }

    public void UpdateName(string _name)
    {
        Save();
    }
    public void UserRegistor(string _name, int userId)
    {
        UpdateName(_name);
        userdata.UserID = userId;
        userdata.IsRegistor = true;
        Save();
    }
    public void DelectProp(string prop)
    {
        if (!userdata.PropsState.ContainsKey(prop))
        {
            return;
        }
        int num = userdata.PropsState[prop];
        // Counts are floored at 0, and unknown prop names are ignored by the early return.
        userdata.PropsState[prop] = Mathf.Max(0, num - 1);
        Save();
    }
    /// <summary>
    /// Version changes only on server pushes, so it is the value LoginSuccess compares against the
    /// server record.
    /// </summary>
    public void Save(bool isupdateserver = false)
    {
        if (isupdateserver)
        {
            userdata.Version++;
            UpdateInfo();
        }
        userdata.SaveInfoToLocal();
    }
    public void SetALevel(int leveli)
    {
        userdata.LevelAIndex = leveli;
    }
    public int GetALevel()
    {
        return userdata.LevelAIndex;
    }

    public int GetQIndex()
    {
        return userdata.QIndex;
    }
    public void SetQIndex(int _index)
    {
        userdata.QIndex = _index;
    }
    public void AddRank(int _index)
    {

    }

    public int GetRankValue()
    {
        return userdata.RankIndex;
    }

    public int GetRankGrade()
    {
        // The rank table is keyed by RankIndex as a string; an index with no row leaves rankData
        // null.
        IData rankData = (IData)rankt.GetObjFromKey(userdata.RankIndex.ToString());
        return (int)rankData.GetValue("RankGrade", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance);
    }
    public int GetRankStarNum()
    {
        return userdata.RankStarNum;
    }

    public string GetRankName()
    {
        IData rankData = (IData)rankt.GetObjFromKey(userdata.RankIndex.ToString());
        return (string)rankData.GetValue("RankName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance);
    }

    public int SegmentAllStarNum()
    {
        IData rankData = (IData)rankt.GetObjFromKey(userdata.RankIndex.ToString());
        return (int)rankData.GetValue("RankAllStarNum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance);
    }

    public int NewUserAnsNum
    {
        get
        {
            // Fixed at 10 regardless of stored data.
            return 10;
        }
    }
}
