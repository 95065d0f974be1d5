/*
 * Keeps the player's profile in an FUserData taken from FindSisterManager and answers user queries
 * from it, using the level, prop and rank tables from TableSys. Mutators change userdata fields in
 * memory. SAVE writes them locally and, when asked to update, first raises Version and pushes to
 * the server handle. Init connects the server handle and loads the current rank row into rankData,
 * which GetRankGrade, GetRankName and SegmentAllStarNum read, so one of Init or a moving AddRank
 * must come first. Dispose saves with upload and then drops the data.
 */
using System.Collections; using System.Collections.Generic;
using System.Linq;
using iBoxDB.LocalServer;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;


public class UserPrivateHandle  :IUserPrivateHandle  {

    // 存放用户数据
    private FUserData userdata;
    /// 服务器 断线  当版本更新 记录到本地等待连上服务器时更新 玩家数据
    /// 只有在 游戏开始 查看 服务器是否可以连接且本地数据版本是否是最新版本确定是否更新版本

    public UserPrivateHandle(TableSys ts)
    {
        userdata = FindSisterManager.Instance.userSystem.userdata;
        exptable = ts.GetTable("ExpT");
        // The same PropT table is kept under two interfaces, one for attribute lookups and one for
        // index lookups.
        proptablekey = ts.GetTable("PropT");
        proptableindex = ts.GetTable("PropT");
        ranktable = ts.GetTable("RankT");
        serverhandle = new ServerHandle(userdata);
    }
    /// <summary>
    /// 段位表
    /// </summary>
    private ITableHandle ranktable;

    /// <summary>
    /// 等级经验表
    /// </summary>
    private IGetTableITemFromKey exptable;
    /// <summary>
    /// 道具表key
    /// </summary>
    private IGetTableITemFromAttr proptablekey;
    /// <summary>
    /// 道具表index
    /// </summary>
    private IGetTableITemFromIndex proptableindex;
    // 服务器
    private IServerHandle serverhandle;
    // 段位数据
    private IData rankData;

    public override void SAVE(bool isUpdate)
    {
        if(isUpdate)
        {
            // Version is raised before the upload, so the pushed data already carries the new
            // version. The local save below runs in both cases.
            userdata.Version++;
            serverhandle.UptateToServe();
        }
        userdata.SaveInfoToLocal();
    }   

    public override object AddGrade(UnityAction<object> call =null)
    {
        // The row for the next level is looked up by the string key Grades+1; with no such row
        // nothing changes and null is returned. Example: Grades 4, EmpiricalValue 1200 and row "5"
        // with AllEmpirical 1000 give grade 5, add that row's RewardCoins and return the row. At
        // most one level is gained per call, even if the exp covers several.
        var data = (EmpData)(exptable.GetObjFromKey((userdata.Grades + 1).ToString()));
        object returnobj = null;
        if (data != null)
        {
            double Empirical = data.AllEmpirical;
            if (userdata.EmpiricalValue >= Empirical)
            {
                // 等级提升
                userdata.Grades = (int)(userdata.Grades + 1);
                int coins = data.RewardCoins;
                userdata.Coins += coins;
                returnobj = data;
                if (call != null)
                {
                    call(data);
                }
            }
            Debug.Log("AddGrade");
        }
        return returnobj;
    }

    public override void addcoins(int _coins, UnityAction<object> call = null)
    {
        userdata.Coins += _coins;
        if (call != null)
            call(_coins);
    }

    public override void addexp(int exp, UnityAction<object> call = null)
    {
        // Every call saves with upload, including calls with zero or negative exp.
        userdata.EmpiricalValue += exp;
          if (call != null)
            call(exp);
        SAVE(true);
    }

    public override void addprop(int pindex, int num, UnityAction<object> call = null)
    {
        // The prop row is found by SerialNum, and an unknown index returns quietly without calling
        // the callback. The count is then changed under both the row's Name and the numeric index.
        object[] arr= proptablekey.GETTableDatas("SerialNum", (object)pindex);
        if (arr == null || arr.Length == 0)
            return;
        IData iData = (IData)arr[0];
        userdata.AddPropS(((string)iData.GetValue("Name"))  ,num);
        userdata.AddPropS(pindex,num);
        if (call != null)
            call(pindex);
    }

    public override void userprop(int pindex, UnityAction<object> call = null)
    {
        object[] arr = proptablekey.GETTableDatas("SerialNum", (object)pindex);
        if (arr == null || arr.Length == 0)
            return;
        IData iData = (IData)arr[0];
        // Use always subtracts one under both keys; the count is not checked here first.
        userdata.AddPropS(((string)iData.GetValue("Name")), -1);
        userdata.AddPropS(pindex,-1);

        if (call != null)
            call(pindex);
  
    }

    public override string getname()
    {
        return  userdata.Name;
    }

    public override int getcoins()
    {
        return userdata.Coins;
    }

    public override int getgrade()
    {
        return userdata.Grades;
    }

    public override float getexpbar()
    {
        float expbar = 0f;
        double empv = userdata.EmpiricalValue;
        EmpData minemp = (EmpData)(exptable.GetObjFromKey(userdata.Grades.ToString()));
        EmpData maxemp = (EmpData)(exptable.GetObjFromKey((userdata.Grades + 1).ToString()));
        double maxempv;
        double allempv;
        if (maxemp != null)
            maxempv = maxemp.AllEmpirical;
        else
            maxempv = empv;
        if (minemp != null)
             allempv = maxempv - minemp.AllEmpirical;
        else
           allempv = maxempv;
        // Progress within the current level. Example: row 3 AllEmpirical 100, row 4 AllEmpirical
        // 250 and EmpiricalValue 175 give allempv 150 and 1 - 75/150 = 0.5. With no next row
        // maxempv equals empv, so the bar is 1; with no current row the whole maxempv is the span.
        expbar = (float)(1 - ((maxempv - empv) / allempv));
        return expbar;
    }

    public override int getpropnum(int pindex)
    {
        int num = 0;
        // An index the player has never held reads as 0.
        if (userdata.Propsdata.ContainsKey(pindex))
        {
            num = userdata.Propsdata[pindex];
        }
        
        return num;
    }

    /// <summary>
    /// 拥有的道具序号
    /// </summary>
    public override ArrayList getprops()
    {
        return new ArrayList(userdata.Propsdata.Keys);
    }

    /// <summary>
    /// 道具种类数
    /// </summary>
    public override int getpstatenum()
    {
        return userdata.Propsdata.Count;
    }

    /// <summary>
    /// 最近一次 玩耍的 外景场景
    /// </summary>
    /// <param name="_index"></param>
    public override void setactlindex(int _index, UnityAction<object> call = null)
    {
        userdata.LevelAIndex = _index;
        if (call != null)
            call(_index);
    }

    /// <summary>
    /// 玩家最近一次 玩耍的 外景场景
    /// </summary>
    /// <returns></returns>
    public override int getactlindex()
    {
        return userdata.LevelAIndex;
    }

    // 初始化方法 判断 连接服务器 
    public override void Init(UnityAction call = null)
    {
        // 登录成功后 ServerHandle 再比较版本
        serverhandle.ConnectServer();
        // The rank row is keyed by RankIndex as a string. When it exists, RankStarNum is
        // overwritten with that row's RankStarNum value.
        object obj = ranktable.GetObjFromKey(userdata.RankIndex.ToString());
        if (obj != null)
        {
            // 段位数据表
            rankData = (IData)obj;
            userdata.RankStarNum = (int)rankData.GetValue("RankStarNum");
        }

        if (call != null)
            call();
    }

    public override void Dispose(UnityAction call = null)
    {
        // Saves with upload before userdata is disposed and cleared.
        SAVE(true);
        userdata.Dispose();
        userdata = null;
        
    }

    /// <summary>
    /// 添加远程竞技加入次数
    /// </summary>
    /// <param name="pindex"></param>
    /// <param name="call"></param>
    public override void AddReomteNum(int pindex, UnityAction<object> call = null)
    {
        // The argument is added as a count and can be any int.
        userdata.RemoteRaceNum += pindex;
        if (call != null)
            call(null);
    }
    /// <summary>
    /// 添加远程竞技胜利次数
    /// </summary>
    /// <param name="pindex"></param>
    /// <param name="call"></param>
    public override void AddReomteWinNum(int pindex, UnityAction<object> call = null)
    {
        userdata.RemoteRaceWinNum += pindex;
        if (call != null)
            call(null);
    }
    /// <summary>
    /// 远程竞技场参赛次数
    /// </summary>
    /// <returns></returns>
    public override int RemoteRaceNum()
    {
        return userdata.RemoteRaceNum;
    }
    /// <summary>
    /// 远程竞技场胜利次数
    /// </summary>
    /// <returns></returns>
    public override int RemoteRaceWinNum()
    {
        return userdata.RemoteRaceWinNum;
    }

    /// <summary>
    /// 添加段位等级
    /// </summary>
    /// <param name="_index">级数</param>
    public override void AddRank(int _index = 1)
    {   
        // 下一个数据只 可能在排位数据表中被查到；
        object Lastobj = ranktable.GetObjFromKey((userdata.RankIndex - 1).ToString());
        object obj = ranktable.GetObjFromKey((userdata.RankIndex + 1).ToString());
        int rankstarnum = userdata.RankStarNum;
        Debug.Log((Lastobj == null) + "########" + userdata.RankIndex + (obj == null));
        // The rows next to RankIndex decide the result. A positive _index with a next row moves to
        // that row, and a negative _index with a previous row moves down; either way stars are set
        // from the row and RankIndex from its RankValue, so the size of _index is ignored.
        // Otherwise stars change by _index, clamped at 0. Example: stars 3, _index 1 and no next
        // row give 4; _index 0 always takes this path and changes nothing.
        if ((obj != null && _index > 0) || (Lastobj != null && _index < 0))
        {
            rankData = _index > 0 ? ((IData)obj) : ((IData)Lastobj);
            rankstarnum = (int)rankData.GetValue("RankStarNum");//获胜 ++, 失败--

            userdata.RankIndex = (int)rankData.GetValue("RankValue");// 升级排名
        }
        else
        {
            rankstarnum = Mathf.Max(0, userdata.RankStarNum + _index);//获胜 ++
        }

        userdata.RankStarNum = rankstarnum;
        Debug.Log((Lastobj == null) + "@@@@@@@@" + userdata.RankIndex + (obj == null));
    }

    /// <summary>
    /// 玩家当前段位 ：当前段位星级表索引
    /// </summary>
    /// <returns></returns>
    public override int GetRank()
    {
        return userdata.RankIndex;
    }

    /// <summary>
    /// 玩家当前段位：区分段位 索引
    /// </summary>
    /// <returns></returns>
    public override int GetRankValue()
    {
        // Returns the same RankIndex as GetRank.
        return userdata.RankIndex;
    }
    /// <summary>
    /// 当前段位索引
    /// </summary>
    /// <returns></returns>
    public override int GetRankGrade()
    {
       // rankData is null until Init or a moving AddRank has loaded a row, so this throws
       // NullReferenceException before then, as do GetRankName and SegmentAllStarNum.
       return (int)(rankData.GetValue("RankGrade"));
    }

    /// <summary>
    /// ——————段位星;
    /// </summary>
    /// <returns></returns>
    public override int GetRankStarNum()
    {
       return userdata.RankStarNum;   
    }

    public override string GetRankName()
    {
        return (string)(rankData.GetValue("RankName"));
    }

    public override int SegmentAllStarNum()
    {
        return (int)(rankData.GetValue("RankAllStarNum"));
    }
}
