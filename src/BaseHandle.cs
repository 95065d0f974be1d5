/*
 * Abstract base for handles. The public Init passes its optional callback to the subclass's
 * InitSub. Update does nothing unless overridden, and every subclass must supply Dispose.
 */
using UnityEngine.Events;

public abstract class BaseHandle
{
    public string NAME { get; protected set; }
    /// <summary>
    /// 初始化方法
    /// </summary>
    public void Init(UnityAction InitCallBack = null)
    {
        InitSub(InitCallBack);
    }
    /// <summary>
    /// 初始化方法
    /// </summary>
    protected abstract void InitSub(UnityAction InitCallBack = null);
    public virtual void Update() { }
    public abstract void Dispose() ;
}
