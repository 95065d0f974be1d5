/*
 * Each frame while enabled, disposes this effect as soon as the auto-answer prop is no longer in
 * the prop state or the answer state stops being Answering.
 */
using UnityEngine;

public class AutoEffectUIBehavoir : AnsEffectUIBehavoir {
    protected override void Update()
    {
        if (!this.isenbled)
        {
            return;
        }
        if (!ARFacade.Instance.arGameState.GetPropState().Contains(AutoAnsPropHandle.PNumber))
        {
            this.Dispose();
            return;
        }
        if (ARFacade.Instance.arGameState.GetAnsState() != AnsState.Answering)
        {
            this.Dispose();
            return;
        }
    }
}
