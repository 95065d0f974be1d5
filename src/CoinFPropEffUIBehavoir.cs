using UnityEngine;

/// <summary>
/// 金币五倍特效 道具控制
/// </summary>
public class CoinFPropEffUIBehavoir : PropEffectUIBehavoir
{
	
	public override void m_Start()
	{
        Pindex = PropFiveCoins.PINDEX;
	}
	
}
