/*
 * Effect filed under PropdoubleCoins.PINDEX; it plays when the manager's state matches that value.
 */
using UnityEngine;

public class YellowEffectUIBehavoir : EffectUIBehavoir
{
    protected override void SetState()
    {
        state = PropdoubleCoins.PINDEX;
    }
}
