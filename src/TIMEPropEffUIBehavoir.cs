/*
 * Time-prop flight effect that reports PropAddTimer.PINDEX on arrival; its m_Start sets only that
 * index.
 */
using UnityEngine;

public class TIMEPropEffUIBehavoir : PropEffectUIBehavoir
{
    public override void m_Start()
    {
        Pindex = PropAddTimer.PINDEX;
    }
}
