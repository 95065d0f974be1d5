/*
 * Declares the per-user operations a concrete player handler must supply: saving, coins,
 * experience, grade, props, remote-race counts and rank. Nearly every member is abstract; Update,
 * AddCallback and RemoveCallback are empty virtual defaults.
 */
using System.Collections;
using UnityEngine.Events;

/// <summary> 
/// 用户私有处理
/// </summary>
public abstract class IUserPrivateHandle : IUserHandle, IHandle, IUserSet, IUserGet, IUserCallCrl, IRankHandle, IAddCoins, IAddExp, IAddProp, IUseProp, IUseRemote, IGetCoins, IGetName, IGetGrade, IGetExpbar, IGetProp, IGetRemoteRace
{
    /// <summary> 升级 </summary>
    public abstract object AddGrade(UnityAction<object> call = null);
    /// <summary>
    /// Init and Dispose are abstract here, so each subclass decides how user data is loaded and
    /// released.
    /// </summary>
    public abstract void Init(UnityAction callback = null);
    public abstract void Dispose(UnityAction callback = null);
    public virtual void Update()
    {

    }

    /// <summary> 存档 </summary>
    public abstract void SAVE(bool isUpdate);

    public abstract void setactlindex(int _index, UnityAction<object> call = null);

    /// <summary>
    /// Mutating operations take an optional UnityAction&lt;object&gt; call; what object it receives
    /// is left to each implementation.
    /// </summary>
    public abstract void addcoins(int _coins, UnityAction<object> call = null);

    public abstract void addexp(int exp, UnityAction<object> call = null);

    public abstract void addprop(int pindex, int num, UnityAction<object> call = null);

    public abstract void userprop(int pindex, UnityAction<object> call = null);

    public abstract int getactlindex();

    public abstract int getcoins();

    public abstract string getname();

    public abstract int getgrade();

    public abstract float getexpbar();

    public abstract int getpropnum(int pindex);

    public abstract ArrayList getprops();

    public abstract int getpstatenum();

    /// <summary>
    /// Does nothing by default, so registering a callback has no effect unless a subclass overrides
    /// both this and RemoveCallback.
    /// </summary>
    public virtual void AddCallback(UserState ustate, UnityAction<object> call)
    {

    }
    public virtual void RemoveCallback(UserState ustate, UnityAction<object> call)
    {

    }

    public abstract void AddReomteNum(int pindex, UnityAction<object> call = null);

    public abstract void AddReomteWinNum(int pindex, UnityAction<object> call = null);

    public abstract int RemoteRaceNum();

    public abstract int RemoteRaceWinNum();

    public abstract void AddRank(int _index);
    public abstract int GetRank();
    public abstract int GetRankValue();
    public abstract int GetRankGrade();
    public abstract int GetRankStarNum();
    public abstract string GetRankName();
    public abstract int SegmentAllStarNum();
}
