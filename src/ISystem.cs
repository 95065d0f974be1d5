using UnityEngine;

/// <summary>
/// 业务例
/// </summary>
public abstract class ISystem : IBase
{
    /// <summary>
    /// 初始化
    /// </summary>
    public abstract void Init();

    /// <summary>
    /// 回收
    /// </summary>
    public abstract void Dispose();
    public string NAME { get; protected set; }

    public virtual void Update()
    { }

}
