/*
 * Timed prop of type Frog that lasts PValue seconds. It overrides neither StartU nor EndU, so its
 * effect comes only from the base Start and End callbacks.
 */
using UnityEngine;

public class FrogPropHandle : IPropHandle {
    private static int _pindex = 0;
	public FrogPropHandle (bool isp, PropData data):base(isp, data)
    {
        this.PType = PropType.Frog; if (_pindex != data.SerialNum)
        {
            _pindex = data.SerialNum;
        }
	}

    public static int PNumber
    {
        get{ return _pindex; }
    }
	#region implemented abstract members of IPropHandle

	protected override void InitSub (params object[] data)
	{
		MaxTimer = (int)this.PValue;
		Timer = 0;
		this.PType = PropType.Frog;	
	}
	#endregion	
}
