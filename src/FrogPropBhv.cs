/*
 * Binds a prop button to the frog prop handle, accepting only a handle whose PIndex equals
 * FrogPropHandle.PNumber. While the prop's effect runs, it shows FrogEFF and a slider that Update
 * keeps at prop.timerPer. When the timer reaches zero or the effect ends, it hides both again.
 * Unlike the base click action, a click sends a use request to the service instead of initialising
 * the prop locally.
 */
using UnityEngine;

public class FrogPropBhv : PropBhv
{

    public GameObject FrogEFF;

    public UISlider slider;

    //初始化数据
    protected override bool SetProp(IPropHandle prop)
    {
        if (prop.PIndex == FrogPropHandle.PNumber)
        {
            Camera Cam = GameUtility.FindDeepChild<Camera>((transform.root).gameObject, "UI Root/Camera");
            clickPropEff = new PropEffectMgr(Cam, Resources.Load<GameObject>("AnsEffect/eff_feixing_cf-1"), transform.parent, transform);
            this.prop = prop;

            slider.gameObject.SetActive(false);

            IDs.Add((short)(3009 + prop.PIndex));
            IDs.Add((short)(3029 + prop.PIndex));
            IDs.Add((short)(3019 + prop.PIndex));
            // 3045 is registered without the index offset. CallMethod answers it by calling
            // prop.Init, which is the only place this class initialises the handle. All other IDs
            // go to PropBhv.
            IDs.Add((short)(3045));
            return true;
        }
        else
            return false;
    }

    protected void Update()
    {
        prop.Update();
        slider.value = prop.timerPer;
        if (prop.Timer == 0)
        {
            enabled = false;
            {
                if (slider.gameObject.activeInHierarchy)
                    slider.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!slider.gameObject.activeInHierarchy)
                slider.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sends a prop-use request carrying the prop index instead of calling prop.Init as the base
    /// click action does.
    /// </summary>
    protected override void PropOnClick()
    {
        ServiceManager.Instance.RequirePropUse(new object[] { prop.PIndex });
    }

    protected override void PropStartEffect(object obj)
    {
        FrogEFF.SetActive(true);
        enabled = true;
        slider.gameObject.SetActive(true);
    }

    protected override void PropEndEffect()
    {
        FrogEFF.SetActive(false);
        enabled = false;
        slider.gameObject.SetActive(false);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        if (id == 3045)
        {
            prop.Init();
        }
        else
            base.CallMethod(id, BS, data);
    }
}
