using UnityEngine;

/// <summary>
/// 金币三倍特效 道具控制
/// </summary>
public class CoinTPropEffUIBehavoir : PropEffectUIBehavoir
{
	
	public override void m_Start()
	{
        Pindex = PropdoubleCoins.PINDEX;
	}
	
}
