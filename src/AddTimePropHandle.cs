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
    protected override void StartU()
    {
        CallBehavoirMethod(2101, null, (int)this.PValue);
    }
}
