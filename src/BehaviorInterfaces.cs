/*
 * Declares the contracts that link the game's parts: a node tree addressed by short ids, lifecycle
 * hooks with optional completion callbacks, Photon listener registration and response handling,
 * and table lookups by index, key or attribute. The receive and require handlers mirror the
 * RecieveManagerEnum and RequireManagerEnum codes, one method per code plus Dispose.
 */
using ExitGames.Client.Photon;
using UnityEngine.Events;

public interface Behavior
{
    /// <summary>
    /// Calls take a short id, a BehaviorState and loose object arguments, so callers and
    /// implementers must agree on argument order and types.
    /// </summary>
    void CallBehavoirMethod(short id, BehaviorState BS = null, params object[] data);
    void DisConnect();
    void DelChild(Behavior nd);
    /// <summary>
    /// Each of the four node lookups returns a Behavior for an id, so results can be chained into
    /// further calls.
    /// </summary>
    Behavior CallNode(short id);
    Behavior CallCurNode(short id);
    Behavior CallChildNode(short id, Behavior nd);
    Behavior CallParentNode(short id);
    void RegistorChild(Behavior nd);
    void RegistorParent(Behavior nd);
}

public interface IBase
{
    void Init();
    void Dispose();
    void Update();
}

public interface IHandle
{
    /// <summary>
    /// The callback defaults to null, so callers may omit it.
    /// </summary>
    void Init(UnityAction callback = null);
    void Update();
    void Dispose(UnityAction callback = null);
}

public interface IBaseMHandle
{
    void GetMessage(string messgaeName, object data);
}

public interface IBhvHandle
{
    void UpdateInfo(params object[] data);
    object GetInfo(params object[] data);
}

public interface ISampleAppUIView
{
    void LoadView();
    void UnLoadView();
    void UpdateUI(bool tf);
}

public interface BaseReceiverHandle
{
    void AddReceiver(IPhotonPeerListener re);
    void DelReceiver(IPhotonPeerListener re);
}

public interface IReceiver
{
    void OnReceive(byte subCode, OperationResponse response);
}

public interface IReceiveInfoHandle
{
    void InitUser(params object[] data);
    void SetQuestion(params object[] data);
    void AnsStart(params object[] data);
    void AnsRight(params object[] data);
    void AnsNext(params object[] data);
    void AnsEnd(params object[] data);
    void PropEffect(params object[] data);
    void Dispose();
}

public interface IRequireInfoHandle
{
    void RequireQDs(params object[] data);
    void RequireStart(params object[] data);
    void RequireRight(params object[] data);
    void RequirePropUse(params object[] data);
    void RequireNextQD(params object[] data);
    void RequireEnd(params object[] data);
    void Dispose();
}

public interface BaseTableCtrl
{
    /// <summary>
    /// Arguments and results are untyped objects, so each table defines what it accepts and
    /// returns.
    /// </summary>
    object[] GetMuticalObj(params object[] data);
    object GetSingleObj(params object[] data);
    object GetObjFromIndex(int _index);
    int GetTableCount();
}

public interface IGetTableITemCount
{
    int GetTableCount();
}

public interface IGetTableITemFromAttr
{
    object[] GETTableDatas(string attr, object data);
    int GetTableKeyCount(string attr);
    int GetTableCount(string attr, object data);
    object[] GetTableKeys(string attr);
    object GetObjFromIndex(string attr, object data, int _index);
}

/// <summary>
/// Index and key lookups inherit GetTableCount, so callers can bound an index by the count.
/// </summary>
public interface IGetTableITemFromIndex : IGetTableITemCount
{
    object GetObjFromIndex(int _index);
}

public interface IGetTableITemFromKey : IGetTableITemCount
{
    int GetIndexFromKey(string Key);
    object GetObjFromKey(string Key);
}

/// <summary>
/// 数据表格：按键、序号、属性查找（BaseTable 实现，TableSys.GetTable 返回）
/// </summary>
public interface ITableHandle : IGetTableITemFromKey, IGetTableITemFromIndex, IGetTableITemFromAttr
{
}
