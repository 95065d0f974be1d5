/*
 * Coin multiplier prop. For PValue seconds it sets a 2x rate for the player or for the AI, and on
 * end it restores 1. Only the player's use is also recorded in ARFacade's prop state.
 */
using UnityEngine;

public class DoubleCoinsPropHandle : IPropHandle {
    protected float percent;
    static int _pindex = 0;
	public DoubleCoinsPropHandle (bool isp, PropData data):base(isp, data)
    {      
        if (_pindex != data.SerialNum)
        {
            _pindex = data.SerialNum;
        }
	}

    public static int PNumber {get {return _pindex;} }

	#region implemented abstract members of IPropHandle
	protected override void InitSub (params object[] data)
	{
		percent =2f ;
		// PValue is truncated, so a config value of 15.7 gives a 15-second duration.
		MaxTimer = (int)this.PValue;
		Timer = 0;
		// Shares PerCoins with FiveCoinsPropHandle, so the base queue lets only one coin
		// multiplier per side run at a time.
		this.PType = PropType.PerCoins;
        _pindex=this.PIndex;
	}
    protected override void StartU()
	{
		if(IsPlayer)
		{
			AnsConfig.ansConfig.CoinsPercent = percent;
            ARFacade.Instance.arGameState.SetPropState(this.PType, PIndex);                     
		}
		else
		{
			AnsConfig.ansConfig.AICoinsPercent = percent;

		}
	}
	protected override void EndU ()
	{
		if(IsPlayer)
		{
			AnsConfig.ansConfig.CoinsPercent = 1;		
			ARFacade.Instance.arGameState.DelPropState(this.PType);
		}
		else
		{
			AnsConfig.ansConfig.AICoinsPercent = 1;

		}
	}
	#endregion
}
