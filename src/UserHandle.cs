/*
 * Wraps an IUserPrivateHandle and exposes it both as IUserHandle methods and as behaviour ids 1101
 * to 1125 through CallMethod. Mutating methods forward to the wrapped handle with a callback of
 * their own, which runs this object's Callback slot for that change before the caller's callback.
 * Most mutators also ask the wrapped handle to save. Listeners subscribe to slots with AddCallback
 * or id 1118, passing a UserState as an int. Init must run before any mutator, because runCall is
 * only created there.
 */
using System.Collections.Generic;using System.Collections;
using iBoxDB.LocalServer;
using LitJson;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 用户操作类；
/// 
/// </summary>
public class UserHandle : NotUIBehavior, IUserHandle
{
    /// <summary>
    /// Keyed callback store. The slots used are 0 for coins, 1 for exp, 2 for props (both add and
    /// use), 3 for grade and 4 for the scene index.
    /// </summary>
    private Callback runCall;
    private IUserPrivateHandle userPhandle;

    #region interface

    /// <summary>
    /// The cast throws InvalidCastException if the handle passed in does not also implement
    /// IUserPrivateHandle. The ids are registered here, but runCall stays null until Init.
    /// </summary>
    public UserHandle(IUserHandle uh)
    {
        userPhandle = (IUserPrivateHandle)uh;
        InitID();
    }

    #region 用户信息相关接口
    public void Init(UnityAction call = null)
    {
        runCall = new Callback();
    }

    public void Dispose(UnityAction call = null)
    {
        // The wrapped handle is only dropped here; its own Dispose is not called.
        userPhandle = null;
        runCall.Dispose();
    }

    /// <summary>
    /// 奖励金币
    /// </summary>
    public void addcoins(int _coins, UnityAction<object> call = null)
    {
        userPhandle.addcoins(_coins, (ob) =>
        {
            // The slot runs first, then the caller's own callback, and both get the same value.
            runCall.RunCallback(0, ob);
            if (call != null)
                call.Invoke(ob);
        });
    }
    /// <summary>
    /// 增加玩家经验值，可以设置成计算经验值公式方法
    /// </summary>
    public void addexp(int exp, UnityAction<object> call = null)
    {
        userPhandle.addexp(exp, (ob) =>
        {
            runCall.RunCallback(1, ob);
            if (call != null)
                call.Invoke(ob);
        });
        // An upload save happens only for positive exp; zero or negative exp is passed on without
        // this save.
        if (exp > 0)
        {
            userPhandle.SAVE(true);
        }
    }
    /// <summary>
    /// 添加道具方法：道具管理
    /// </summary>
    public void addprop(int pindex, int num, UnityAction<object> call = null)
    {
        userPhandle.addprop(pindex, num, (ob) =>
        {
            runCall.RunCallback(2, ob);
            if (call != null)
                call.Invoke(ob);
        });
        // Saves without upload after every prop add, whether or not the wrapped call changed
        // anything.
        userPhandle.SAVE(false);
    }
    /// <summary>
    /// 使用道具
    /// </summary>
    public void userprop(int pindex, UnityAction<object> call = null)
    {
        userPhandle.userprop(pindex, (ob) =>
        {
            // Using a prop fires slot 2, the same slot as adding one, so listeners cannot tell the
            // two apart by slot.
            runCall.RunCallback(2, ob);
            if (call != null)
                call.Invoke(ob);
        });
        userPhandle.SAVE(false);
    }

    public string getname()
    {
        return userPhandle.getname();
    }

    public int getgrade()
    {
        return userPhandle.getgrade();
    }

    /// <summary>
    /// 玩家经验条
    /// </summary>
    public float getexpbar()
    {
        return userPhandle.getexpbar();
    }
    /// <summary>
    /// 根据pindex获取持有道具数量
    /// </summary>
    public int getpropnum(int pindex)
    {
        return userPhandle.getpropnum(pindex);
    }

    public int getpstatenum()
    {
        return userPhandle.getpstatenum();
    }

    public int getcoins()
    {
        return userPhandle.getcoins();
    }

    public int getactlindex()
    {
        return userPhandle.getactlindex();
    }

    public void setactlindex(int _index, UnityAction<object> call = null)
    {
        userPhandle.setactlindex(_index, (ob) =>
        {
            runCall.RunCallback(4, ob);
            if (call != null)
                call.Invoke(ob);
        });
        userPhandle.SAVE(false);
    }

    public void AddCallback(UserState ustate, UnityAction<object> call = null)
    {
        runCall.AddCallback((int)ustate, call);
    }

    public void RemoveCallback(UserState ustate, UnityAction<object> call = null)
    {
        runCall.deleteCallback((int)ustate, call);
    }

    public ArrayList getprops()
    {
        return userPhandle.getprops();
    }

    public void SAVE(bool isUpdate)
    {
        userPhandle.SAVE(isUpdate);
    }
    #endregion

    #endregion

    protected override void InitID()
    {
        // Only the ids added here reach CallMethod. 1115 is not among them, and 1109 is added
        // last.
        IDs.Add((short)1101);
        IDs.Add((short)1102);
        IDs.Add((short)1103);
        IDs.Add((short)1104);
        IDs.Add((short)1105);
        IDs.Add((short)1106);
        IDs.Add((short)1107);
        IDs.Add((short)1108);
        IDs.Add((short)1110);//玩家等级
        IDs.Add((short)1111);// 最近一场场景
        IDs.Add((short)1112);// 最近一场场景
        IDs.Add((short)1113);
        IDs.Add((short)1114);
        IDs.Add((short)1116);//get用户名称
        IDs.Add((short)1117);//set用户名称
        IDs.Add((short)1118);//addcallback
        IDs.Add((short)1119);
        IDs.Add((short)1109);//玩家等级增加
        //远程竞技场；
        IDs.Add((short)1120);
        IDs.Add((short)1121);
        IDs.Add((short)1122);
        IDs.Add((short)1123);
        IDs.Add((short)1124);
        IDs.Add((short)1125);
    }

    /// <summary>
    /// Arguments come in order in data, and each case casts them, so a wrong type throws. An
    /// optional callback is taken only when the array is long enough. The result is written to
    /// BS.BehaviorData at the end and stays null for cases that return nothing.
    /// </summary>
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        object returnObj = null;
        switch (id)
        {
            case 1101:
                addcoins((int)data[0], data.Length > 1 ? ((UnityAction<object>)data[1]) : null);
                break;
            case 1102:
                returnObj = getcoins();
                break;
            case 1103:
                addexp((int)data[0], data.Length > 1 ? ((UnityAction<object>)data[1]) : null);
                break;
            case 1104:
                returnObj = getexpbar();
                break;
            case 1105:
                addprop((int)data[0], (int)data[1], data.Length > 2 ? ((UnityAction<object>)data[2]) : null);
                break;
            case 1106:
                userprop((int)data[0], data.Length > 1 ? ((UnityAction<object>)data[1]) : null);
                break;
            case 1107:
                returnObj = getpropnum((int)data[0]);
                break;
            case 1108:
                returnObj = getprops();
                break;
            case 1109:
                returnObj = AddGrade();
                break;
            case 1110:
                returnObj = userPhandle.getgrade();
                break;
            case 1111:// 设置玩家最近一次外景场景索引
                setactlindex((int)data[0], data.Length > 1 ? ((UnityAction<object>)data[1]) : null);
                break;
            case 1112:// 获取玩家最近一次外景场景
                returnObj = userPhandle.getactlindex();
                break;

            // 1113，1114 再次进入ar时退出ar的回调处理；
            case 1113:

                break;
            // Like 1113 above, this id is accepted but does nothing.
            case 1114:

                break;
            case 1116:
                returnObj = getname();
                break;
            case 1117:
                // Whatever the id's label says, this case saves, using data[0] as the upload flag.
                SAVE((bool)data[0]);
                break;
            case 1118://添加callback
                AddCallback((UserState)((int)data[0]), data.Length > 1 ? ((UnityAction<object>)data[1]) : null);
                break;
            case 1119:
                RemoveCallback((UserState)((int)data[0]), data.Length > 1 ? ((UnityAction<object>)data[1]) : null);
                break;

            //远程竞技场相关能力
            case 1120:// 添加远程竞技场参加次数
                AddReomteNum((int)data[0], data.Length > 1 ? ((UnityAction<object>)data[1]) : null);
                break;
            case 1121:// 添加远程竞技场获胜次数
                AddReomteWinNum((int)data[0], data.Length > 1 ? ((UnityAction<object>)data[1]) : null);
                break;
            case 1122:// 获取远程竞技场参加次数
                returnObj = RemoteRaceNum();
                break;
            case 1123:// 获取远程竞技场获胜次数
                returnObj = RemoteRaceWinNum();
                break;
            case 1125:// 获取当前段位索引值；
                returnObj = GetRank();
                break;
            case 1124:// 添加段位值 _index级数递增
                // A missing or null argument defaults to one step.
                AddRank((data.Length > 0 && data[0] != null) ? ((int)data[0]) : (int)(1));
                break;
        }

        // 延后处理
        if (BS != null)
            BS.BehaviorData = returnObj;
    }

	public void Update () 
    {
	    
	}

    /// <summary>
    /// 角色等级增加
    /// </summary>
    /// <returns></returns>
    public object AddGrade(UnityAction<object> call =null)
    {
        // The wrapped AddGrade is called with no callback. Only a non-null result, meaning a level
        // was gained, fires slot 3 and the caller's callback.
        object obj = userPhandle.AddGrade(null); 
        if (obj != null)
        {
            runCall.RunCallback(3, obj);
            if (call != null)
                call(obj);
        }
        return obj;
    }

    public void AddReomteNum(int pindex, UnityAction<object> call = null)
    {
        // The remote race and rank methods pass straight through: they fire no runCall slot and do
        // not save.
        userPhandle.AddReomteNum(pindex, call);
    }
    public void AddReomteWinNum(int pindex, UnityAction<object> call = null)
    {
        userPhandle.AddReomteWinNum(pindex, call);
    }
    public int RemoteRaceNum()
    {
        return userPhandle.RemoteRaceNum();
    }

    public int RemoteRaceWinNum()
    {
        return userPhandle.RemoteRaceWinNum();
    }

    public void AddRank(int _index)
    {
        userPhandle.AddRank(_index);
    }

    public int GetRank()
    {
        return userPhandle.GetRank();
    }

    public int GetRankValue()
    {
        // The rank readers cast the wrapped handle to IRankHandle and throw if it does not
        // implement it.
        return ((IRankHandle)userPhandle).GetRankValue();
    }
    /// <summary>
    /// 当前段位索引
    /// </summary>
    /// <returns></returns>
    public int GetRankGrade()
    {
        return ((IRankHandle)userPhandle).GetRankGrade();
    }

    /// <summary>
    /// ——————段位星;
    /// </summary>
    /// <returns></returns>
    public int GetRankStarNum()
    {
        return ((IRankHandle)userPhandle).GetRankStarNum();
    }

    public string GetRankName()
    {
        return ((IRankHandle)userPhandle).GetRankName();
    }

    public int SegmentAllStarNum()
    {
        return ((IRankHandle)userPhandle).SegmentAllStarNum();
    }
}
