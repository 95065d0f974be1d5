/*
 * Effect filed under PropFiveCoins.PINDEX; it plays when the manager's state matches that value.
 */
using UnityEngine;

public class RedEffectUIBehavoir : EffectUIBehavoir
{
    protected override void SetState()
    {
        state = PropFiveCoins.PINDEX;
    }
}
