using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 基础行为类
/// </summary>
public abstract class BaseBhv : UIBehavior,IBhvHandle
{
    protected abstract void InitSub(params object[] data);
    /// <summary>
    /// 初始化方法
    /// </summary>
    /// <param name="data"></param>
    public virtual void Init(params object[] data)
    {
        InitSub(data);
    }
    #region
    /// <summary>
    /// 更新信息
    /// </summary>
    /// <param name="data"></param>
    public virtual void UpdateInfo(params object[] data)
    {
        
    }
    /// <summary>
    /// 获得当前信息
    /// </summary>
    /// <param name="data"></param>
    public virtual object GetInfo(params object[] data)
    {
        return null;
    }
    /// <summary>
    /// 回收
    /// </summary>
    public virtual void Dispose()
    {
        
    }
    #endregion
    #region
    /// <summary>
    /// 注册对象的名称
    /// </summary>
    protected string RegisName
    {
        get { return GetType().Name; }
    }
    /// <summary>
    /// Unity方法:唤醒方法
    /// </summary>
    protected virtual void Awake()
    {
        InitID();
        regsmgr();
    }
    /// <summary>
    /// 方法:注册巡逻器方法
    /// </summary>
    protected void regsmgr()
    {
        BaseMgr bs = GameTool.GetComp<BaseMgr>(this.transform.parent);
        if (bs != null)
        {
            bs.RegisterBhv(this.RegisName, this);
        }
        UIBehavior uib = GameTool.GetComp<UIBehavior>(this.transform.parent);
        if (uib != null)
        {
            uib.RegistorChild(this);
            this.RegistorParent(uib);
        }
    }
    /// <summary>
    /// 方法:延迟指定秒数执行
    /// </summary>
    /// <param name="delay">指定延迟秒数</param>
    /// <param name="calls">调用方法</param>
    protected void RunMethod(float delay, UnityAction calls)
    {
        StartCoroutine(RunIEnumerator(delay, calls));
    }
    /// <summary>
    /// 迭代:延迟指定秒数执行
    /// </summary>
    /// <param name="delay"></param>
    /// <param name="calls"></param>
    private IEnumerator RunIEnumerator(float delay, UnityAction calls)
    {
        yield return new WaitForSeconds(delay);
        calls?.Invoke();
    }
    #endregion
    #region 抽象方法
    /// <summary>
    /// 方法:初始化ID
    /// </summary>
    protected override void InitID()
    {
    }
   /// <summary>
   /// 方法:回调模块
   /// </summary>
   /// <param name="id"></param>
   /// <param name="BS"></param>
   /// <param name="data"></param>
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
    }
    #endregion
}
