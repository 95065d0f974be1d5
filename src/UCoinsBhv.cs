/*
 * Shows a coin count in its UILabel. Awake runs Init to cache the label, and UpdateInfo requests
 * ProtocolID.GetCoins through the behavior tree and prints the int left in BehaviorData.
 */
using UnityEngine;

public class UCoinsBhv : BaseBhv
{
    UILabel uname;
    BehaviorState BS = new BehaviorState();

    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    protected override void InitSub(params object[] data)
    {
        uname = GetComponent<UILabel>();
    }

    public override void UpdateInfo(params object[] data)
    {
        CallBehavoirMethod((int)ProtocolID.GetCoins,BS);
        uname.text = ((int)BS.BehaviorData).ToString();
    }

}
