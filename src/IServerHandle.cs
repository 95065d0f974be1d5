/// <summary> 
/// 服务器处理
/// </summary>
public abstract class IServerHandle
{
    protected FUserData luserdata;

    public IServerHandle(FUserData userdata)
    {
        luserdata = userdata;
    }

    /// <summary> 连接服务器 </summary>
    public abstract void ConnectServer();

    /// <summary> 更新到本地 </summary>
    public abstract void UptateToLocal();

    /// <summary> 更新到服务器 </summary>
    public abstract void UptateToServe();

    /// <summary> 查看服务器更新情况 </summary>
    public abstract bool EqualVersionToServer();
}
