/*
 * Prop that adds time at once. Init skips the base timer and per-type queue, so each use has
 * StartU pass PValue, truncated to int, to CallBehavoirMethod. PNumber reports the last
 * constructed serial number.
 */
using UnityEngine;

public class AddTimePropHandle : IPropHandle {
    private static int _pindex = 0;
    public AddTimePropHandle(bool isp, PropData data)
        : base(isp, data)
    {
        if (_pindex != data.SerialNum)
        {
            _pindex = data.SerialNum;
        }
    }

    public static int PNumber
    {
        get{ return _pindex; }
    }

    protected override void InitSub(params object[] data)
    {
        this.PType = PropType.PerTimer;
    }
    // 加时当场生效、没有持续时间：每用一次加一次时间，不占着同类道具的位置
    public override void Init()
    {
        StartU();
    }
    protected override void StartU()
    {
        CallBehavoirMethod(2101, null, (int)this.PValue);
    }
}
