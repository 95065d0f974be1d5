/*
 * Shows an error text and waits for its OK button. On a click it quits the app or reloads the
 * current scene, as ea says, then clears em.hasInit and destroys its own GameObject.
 */
using UnityEngine;

/// <summary>
/// 错误提示面板（errorMessage 克隆的预制体上）：显示信息，点确定后按 ea 处理并关闭
/// </summary>
public class wrningplane : MonoBehaviour
{
    public UILabel label;
    public GameObject okButton;

    public errorMessage em;
    public ErrorAction ea;

    void Start()
    {
        if (okButton != null)
            UIEventListener.Get(okButton).onClick = OnOK;
    }

    public void SetLabelText(string text)
    {
        if (label != null)
            label.text = text;
    }

    void OnOK(GameObject go)
    {
        switch (ea)
        {
            case ErrorAction.ReStart:
                // Application.Quit does nothing while running in the Unity editor.
                Application.Quit();
                break;
            case ErrorAction.ReLoadLevel:
                Application.LoadLevel(Application.loadedLevelName);
                break;
        }
        if (em != null)
            em.hasInit = false;
        Destroy(gameObject);
    }
}
