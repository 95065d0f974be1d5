/*
 * Handles the prop whose index equals AutoAnsPropHandle.PNumber. SetProp accepts only that index,
 * caches the child "eff" object and adds three IDs offset from the index. Update advances the prop
 * each frame and mirrors its timer fraction on the slider. A click shows "eff" for five seconds
 * and calls method 5013.
 */
using UnityEngine;

public class AutoAnsPropBhv:PropBhv
{
    GameObject autoeff;
    public UISlider slider;
    protected override bool SetProp(IPropHandle prop)
    {
        if (prop.PIndex == AutoAnsPropHandle.PNumber)
        {
            Camera Cam = GameUtility.FindDeepChild<Camera>(transform.root.gameObject, "UI Root/Camera");
            clickPropEff = new PropEffectMgr(Cam, Resources.Load<GameObject>("AnsEffect/eff_feixing_auto-1"), transform.parent, transform);
            this.prop = prop;
            autoeff = transform.Find("eff").gameObject;
            IDs.Add((short)(3009 + prop.PIndex));
            IDs.Add((short)(3029 + prop.PIndex));
            IDs.Add((short)(3019 + prop.PIndex));
            return true;
        }
        return false;
    }

    protected void Update()
    {
        prop.Update();
        slider.value = prop.timerPer;
        // When the timer reaches zero the component disables itself, so Update stops running and
        // the slider stays hidden.
        if (prop.Timer == 0)
        {
            enabled = false;
            if (slider.gameObject.activeInHierarchy)
            {
                slider.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!slider.gameObject.activeInHierarchy)
            {
                slider.gameObject.SetActive(true);
            }
        }
    }

    void StopEff()
    {
        autoeff.SetActive(false);
    }

    protected override void PropOnClick()
    {
        base.PropOnClick();
        autoeff.SetActive(true);
        autoeff.GetComponent<PropUIEffPlay>().Play();
        // StopEff is invoked by its name string, so renaming it silently breaks the hide.
        Invoke("StopEff", 5.0f);
        CallBehavoirMethod(5013);
    }
    protected override void PropStartEffect(object obj)
    {

    }
    protected override void PropEndEffect()
    {

    }
}
