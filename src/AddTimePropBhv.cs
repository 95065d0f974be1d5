/*
 * Sets up the behaviour for the prop whose index equals AddTimePropHandle.PNumber. SetProp accepts
 * only that index, builds a flying effect aimed at this transform, links prop and behaviour both
 * ways, and adds three IDs offset from the index (for PIndex 2: 3011, 3031, 3021). A click calls
 * method 3004.
 */
using UnityEngine;

public class AddTimePropBhv:PropBhv
{
    protected override bool SetProp(IPropHandle prop)
    {
        if (prop.PIndex == AddTimePropHandle.PNumber)
        {
            Camera Cam = GameUtility.FindDeepChild<Camera>(transform.root.gameObject, "UI Root/Camera");
            clickPropEff = new PropEffectMgr(Cam, Resources.Load<GameObject>("AnsEffect/eff_feixing_add-1"), transform.parent, transform);
            this.prop = prop;
            this.prop.RegistorParent(this);
            RegistorChild(this.prop);
            IDs.Add((short)(3009 + prop.PIndex));
            IDs.Add((short)(3029 + prop.PIndex));
            IDs.Add((short)(3019 + prop.PIndex));
            return true;
        }
        return false;
    }
    protected override void PropOnClick()
    {
        base.PropOnClick();
        CallBehavoirMethod(3004);
    }
    protected override void PropStartEffect(object obj)
    {

    }
    protected override void PropEndEffect()
    {

    }
}
