/*
 * Scans the Init arguments for the first item GameTool.IsDelegate accepts and binds it as the
 * click handler of this object's UIButton.
 */
using UnityEngine;
using UnityEngine.Events;

public class BaseBtn : BaseBhv
{
    public BaseBtn()
    {
    }
    protected override void InitSub(params object[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            if (GameTool.IsDelegate(data[i], 0))
            {
                UnityAction call = (UnityAction)data[i];
                GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
                {
                    call();
                }));
                // Only the first matching delegate is bound; any later ones are ignored.
                break;
            }
        }
    }
}
