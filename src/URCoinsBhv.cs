/*
 * Shows a coin count from ProtocolID.Coins in its label, padded to two digits.
 */
using UnityEngine;

public class URCoinsBhv : BaseBhv
{
    UILabel coins;
    BehaviorState BS = new BehaviorState();

    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    protected override void InitSub(params object[] data)
    {
        coins = GetComponent<UILabel>();
    }

    public override void UpdateInfo(params object[] data)
    {
        CallBehavoirMethod((int)ProtocolID.Coins, BS);
        int coin = (int)BS.BehaviorData;
        // Values under 10 get a leading zero: 7 becomes "07", while 12 stays "12".
        coins.text = (coin/10>0)?coin.ToString():"0"+coin.ToString();
    }

}
