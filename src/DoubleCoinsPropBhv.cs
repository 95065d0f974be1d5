/*
 * Reuses the FiveCoinsPropBhv behaviour for the prop whose index equals
 * DoubleCoinsPropHandle.PNumber, building its own flying effect, hiding the slider at setup and
 * adding three IDs offset from the index.
 */
using UnityEngine;

public class DoubleCoinsPropBhv:FiveCoinsPropBhv
{

    protected override bool SetProp(IPropHandle prop)
    {
        if (prop.PIndex == DoubleCoinsPropHandle.PNumber)
        {
            Camera Cam = GameUtility.FindDeepChild<Camera>(transform.root.gameObject, "UI Root/Camera");
            clickPropEff = new PropEffectMgr(Cam, Resources.Load<GameObject>("AnsEffect/eff_feixing_ct-1"), transform.parent, transform);
            this.prop = prop;
			slider.gameObject.SetActive (false);
            IDs.Add((short)(3009 + prop.PIndex));
            IDs.Add((short)(3029 + prop.PIndex));
            IDs.Add((short)(3019 + prop.PIndex));
            return true;
        }
        return false;
    }
    
}
