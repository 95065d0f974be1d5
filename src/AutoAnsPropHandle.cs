/*
 * Auto-answer prop that lasts a fixed 20 seconds. The base class drives StartU and EndU through
 * its timer and queue. Only a player's handle sets and clears the prop state on ARFacade's game
 * state.
 */
using UnityEngine;

public class AutoAnsPropHandle : IPropHandle {
    static int _pindex = 0;
	public AutoAnsPropHandle (bool isp, PropData data):base(isp, data)
    {
        if(_pindex!=data.SerialNum)
        {
            _pindex = data.SerialNum;
        }
	}
	
    public static  int PNumber { get { return _pindex; } }
#region implemented abstract members of IPropHandle
	protected override void InitSub (params object[] data)
	{
		MaxTimer = 20;//20s
		Timer = 0;
		this.PType = PropType.AutoAns;
        _pindex = this.PIndex;
	}
    protected override void StartU ()
	{
		if(IsPlayer)
		{
            ARFacade.Instance.arGameState.SetPropState(PType, this.PIndex);
		}
	}
	protected override void EndU ()
	{
		if(IsPlayer)
		{
            ARFacade.Instance.arGameState.DelPropState(PType);
		}
	}
#endregion
}
