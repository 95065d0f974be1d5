using UnityEngine;

/// <summary>
/// 自动回答道具特效
/// </summary>
public class AutoPropEffUIBehavoir : PropEffectUIBehavoir
{
	
	/// <summary>
	/// Marks this effect with PropAutoAns.PINDEX, without calling the base m_Start.
	/// </summary>
	public override void m_Start()
	{
		Pindex = PropAutoAns.PINDEX;
	}
	
}
