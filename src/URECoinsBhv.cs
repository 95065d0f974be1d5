/*
 * Shows coin text on the UILabel it caches in Awake; UpdateInfo needs a string as its first
 * argument, or the cast throws.
 */
using UnityEngine;
public class URECoinsBhv : BaseBhv
{
    private UILabel coins;
    public URECoinsBhv()
    {
    }
    protected override void Awake() {
        base.Awake();
        Init();
    }
    protected override void InitSub(params object[] data)
    {
        coins = GetComponent<UILabel>();
    }
    /// <summary>
    /// 更新答题金币
    /// </summary>
    /// <param name="data"></param>
    public override void UpdateInfo(params object[] data)
    {
        coins.text = (string)data[0];

    }
}
