/*
 * Takes the auto-answer prop number as its Pindex on start, and on dispose calls behaviour method
 * 3009 plus that index.
 */
using UnityEngine;

public class AutoAnsGPEffUIBhv : TIMEGPEffUIBhv {

    public override void m_Start()
    {
        this.Pindex = AutoAnsPropHandle.PNumber;
    }

    protected override void m_Dispose()
    {
        GameMgr.Instacne.CallBehavoirMethod((short)(3009 + (short)this.Pindex), null);
    }
}
