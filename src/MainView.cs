/*
 * Lobby screen that drives everything through Photon requests: on start it sends request 1,0, the
 * create button sends 1,1 with the user's name, and stopping a match sends 1,9 with the player id.
 */
using UnityEngine;

/// <summary>
/// 对战大厅界面：进入时查找角色（PhotoReceiver 让它上线，没有角色就创建），匹配按钮打开匹配界面，停止匹配后回到这里
/// </summary>
public class MainView : MonoBehaviour
{
    public static MainView Instance;

    /// <summary>
    /// 匹配界面
    /// </summary>
    public GameObject match;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        PhotonManager.Instance.Request(1, 0);
    }

    /// <summary>
    /// 角色上线后开始匹配
    /// </summary>
    public void OnMatchClick(GameObject go)
    {
        // GameData.Player stays null until a character is online, so the button does nothing
        // before then.
        if (GameData.Player == null)
            return;
        gameObject.SetActive(false);
        match.SetActive(true);
    }

    /// <summary>
    /// 用玩家的名字创建角色，成功后 PhotoReceiver 让角色上线
    /// </summary>
    public void OnCreateClick(GameObject go)
    {
        PhotonManager.Instance.Request(1, 1, FindSisterManager.Instance.userSystem.GetName());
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
