using UnityEngine;

/// <summary>
/// 对战大厅界面：创建角色，停止匹配后回到这里
/// </summary>
public class MainView : MonoBehaviour
{
    public static MainView Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 创建角色（服务器用账号名），成功后 PhotoReceiver 让角色上线
    /// </summary>
    public void OnCreateClick(GameObject go)
    {
        PhotonManager.Instance.Request(1, 1);
    }

    /// <summary>
    /// 退出匹配队列
    /// </summary>
    public void OnStopMatch()
    {
        if (GameData.Player != null)
            PhotonManager.Instance.Request(1, 9, GameData.Player.id);
    }
}
