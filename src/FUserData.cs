/*
 * Abstract player record holding profile counters, level and rank progress, coins, experience and
 * two item-count maps. The constructor fills them with the defaults for a fresh user. PropsState
 * counts items by string name and Propsdata counts them by integer index. The AddPropS overloads
 * add to a count, the UpdatePropS overloads overwrite it, and both create a missing entry.
 * Subclasses supply Initional to load the data and SaveInfoToLocal to persist it.
 */
using System.Collections.Generic;

using UnityEngine;
/// <summary>
/// 角色的数据类型
/// </summary>
public abstract class FUserData
{
    protected string _Name;
    /// <summary>
    /// 设备唯一ID
    /// </summary>
    public int EngineId;
    /// <summary>
    /// 用户的ID
    /// </summary>
    public int UserID;
    /// <summary>
    /// 等级
    /// </summary>
	public int Grades;
    /// <summary>
    /// 金币
    /// </summary>
    public int Coins;
    public int Version;
    public int LevelAIndex;
    public int QIndex;
    /// <summary>
    /// 排位赛场次
    /// </summary>
    public int RemoteRaceNum;
    /// <summary>
    /// 胜利场次
    /// </summary>
    public int RemoteRaceWinNum;
    public int RankIndex;
    public int RankStarNum;
    /// <summary>
    /// 经验值
    /// </summary>
    public double EmpiricalValue;
    /// <summary>
    /// 拥有的道具
    /// </summary>
    public List<Prop> Props;
    /// <summary>
    /// 拥有的道具
    /// </summary>
    public Dictionary<string, int> PropsState;
    public bool IsRegistor;
    public bool IsGuide;
    #region now
    protected LoadDirB loaddir;
    protected string path;
    public Dictionary<int, int> Propsdata;
    #endregion

    public FUserData()
    {
        RemoteRaceNum = 0;
        RemoteRaceWinNum = 0;
        QIndex = 0;
        Grades = 1;
        EmpiricalValue = 0;
        Coins = 0;
        LevelAIndex = 1;
        Props = new List<Prop>();
        IsRegistor = false;
        // EngineId is parsed from GameData.lasName, so construction throws unless that value is an
        // integer string; UserID starts equal to it.
        EngineId = int.Parse(GameData.lasName);
        UserID = EngineId;
        Propsdata = new Dictionary<int, int>();
        PropsState = new Dictionary<string, int>();
        _Name = "比利";
        Version = 0;
        IsGuide = false;
        RankIndex = 1;
        RankStarNum = 1;
    }
    /// <summary>
    /// 角色名
    /// </summary>
    public string Name
    {
        get
        {
            // Joins name and UserID with an underscore, using the default name when _Name is null
            // or empty, then keeps at most 8 characters. For example, "ab" with UserID 123456
            // gives "ab_123456", which is cut to "ab_12345".
            string str = (string.IsNullOrEmpty(_Name)?"比利":_Name) + "_" + UserID.ToString();
            return str.Substring(0, Mathf.Min(8, str.Length));
        }
    }

    public void AddPropsState(string _name)
    {
        AddPropS(_name, 1);
    }
    public void AddPropS(string _name, int count)
    {

        if (PropsState.ContainsKey(_name))
        {
            // The count is added to the stored total, so a negative count lowers it.
            PropsState[_name] += count;
        }
        else
        {
            PropsState.Add(_name, count);
        }
    }

    public void UpdatePropS(string _name, int _count)
    {
        if (PropsState.ContainsKey(_name))
        {
            PropsState[_name] = _count;
        }
        else
            PropsState.Add(_name, _count);
    }
    public void UpdatePropS(int _index, int _count)
    {
        // Propsdata is recreated here if it is null; the string-keyed overloads do no such check
        // on PropsState.
        if (Propsdata == null)
            Propsdata = new Dictionary<int, int>();
        if (Propsdata.ContainsKey(_index))
        {
            Propsdata[_index] = _count;
        }
        else
            Propsdata.Add(_index, _count);
    }
    public void AddPropS(int _index, int count)
    {
        if (Propsdata == null)
            Propsdata = new Dictionary<int, int>();
        if (Propsdata.ContainsKey(_index))
        {
            Propsdata[_index] += count;
        }
        else
            Propsdata.Add(_index, count);
    }
    /// <summary>
    /// Empties both count maps but leaves Props and every scalar field unchanged.
    /// </summary>
    public virtual void Dispose()
    {
        PropsState.Clear();
        Propsdata.Clear();
    }
    public abstract void Initional(object data);
    public abstract void SaveInfoToLocal();
}
