/*
 * Shows the player grade in its UILabel. Awake runs Init to cache the label, and UpdateInfo
 * requests ProtocolID.GetGrade through the behavior tree and prints the int left in BehaviorData.
 */
using UnityEngine;

public class UGradeBhv : BaseBhv
{
    UILabel grade;
    BehaviorState BS = new BehaviorState();
    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    protected override void InitSub(params object[] data)
    {
        grade = GetComponent<UILabel>();
    }

    public override void UpdateInfo(params object[] data)
    {
        CallBehavoirMethod((int)ProtocolID.GetGrade,BS);
        grade.text = ((int)BS.BehaviorData).ToString();
    }
}
