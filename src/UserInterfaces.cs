/*
 * Declares the player profile contracts as single-method pieces that IUserGet and IUserSet
 * combine, with IUserHandle adding lifecycle, callbacks and ranks on top. Setters take an optional
 * UnityAction<object> to report back. IUserGameHandle carries one round's hooks from init to end,
 * along with its coin and answer tallies.
 */
using System.Collections;
using UnityEngine.Events;

public interface IAddCoins
{
    void addcoins(int _coins, UnityAction<object> call = null);
}

public interface IAddExp
{
    void addexp(int exp, UnityAction<object> call = null);
}

public interface IAddProp
{
    void addprop(int pindex, int num, UnityAction<object> call = null);
}

public interface IUseProp
{
    void userprop(int pindex, UnityAction<object> call = null);
}

public interface IUseRemote
{
    void AddReomteNum(int pindex, UnityAction<object> call = null);
    void AddReomteWinNum(int pindex, UnityAction<object> call = null);
}

public interface IGetCoins
{
    int getcoins();
}

public interface IGetExpbar
{
    float getexpbar();
}

public interface IGetGrade
{
    int getgrade();
}

public interface IGetName
{
    string getname();
}

public interface IGetProp
{
    int getpropnum(int pindex);
    /// <summary>
    /// The list is a non-generic ArrayList, so its items come back as object and need casting.
    /// </summary>
    ArrayList getprops();
    int getpstatenum();
}

public interface IGetRemoteRace
{
    int RemoteRaceNum();
    int RemoteRaceWinNum();
}

public interface IRankHandle
{
    void AddRank(int _index);
    int GetRankValue();
    int GetRankGrade();
    int GetRankStarNum();
    int SegmentAllStarNum();
    string GetRankName();
}

public interface IUserCallCrl
{
    /// <summary>
    /// Add and remove take the same pair of UserState and delegate.
    /// </summary>
    void AddCallback(UserState ustate, UnityAction<object> call);
    void RemoveCallback(UserState ustate, UnityAction<object> call);
}

public interface IUserGet : IGetCoins, IGetName, IGetGrade, IGetExpbar, IGetProp, IGetRemoteRace
{
    int getactlindex();
}

public interface IUserSet : IAddCoins, IAddExp, IAddProp, IUseProp, IUseRemote
{
    void SAVE(bool isUpdate);
    void setactlindex(int _index, UnityAction<object> call = null);
}

/// <summary>
/// One handle therefore serves every user read, write, callback and rank call.
/// </summary>
public interface IUserHandle : IHandle, IUserSet, IUserGet, IUserCallCrl, IRankHandle
{
    object AddGrade(UnityAction<object> call = null);
}

public interface IUserGameHandle
{
    void AnsInit();
    void AnsStart();
    void AnsRight(object data);
    void AnsthisqdEnd();
    void AnsWrong();
    void AnsEnd(AnsEndState aes);
    void UserProp(int qindex);
    void m_Update();
    void Dispose();
    int GetAnsCoins();
    int GetRightCoins();
    int GetAnsCount();
}
