/*
 * Shows the player name. UpdateInfo requests ProtocolID.GetName through the behavior tree and
 * writes the string left in BehaviorData to the label cached at Init.
 */
using UnityEngine;

public class UNameBhv : BaseBhv
{
    UILabel uname;
    BehaviorState BS=new BehaviorState();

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
        CallBehavoirMethod((int)ProtocolID.GetName,BS);
        uname.text = (string)BS.BehaviorData;
    }

}
