/*
 * Binds a prop button to the five-coins prop handle and shows the prop's remaining time on a
 * slider. SetProp accepts only a handle whose PIndex equals FiveCoinsPropHandle.PNumber. On
 * acceptance it builds the click fly effect through the UI camera and registers three index-offset
 * message IDs. While the effect runs, PbgM plays as background music and Update mirrors
 * prop.timerPer on the slider until the timer reaches zero.
 */
using UnityEngine;

public class FiveCoinsPropBhv : PropBhv
{

    public AudioClip PbgM;

    public UISlider slider;

    //初始化数据
    protected override bool SetProp(IPropHandle prop)
    {
        if (prop.PIndex == FiveCoinsPropHandle.PNumber)
        {
            Camera Cam = GameUtility.FindDeepChild<Camera>((transform.root).gameObject, "UI Root/Camera");
            clickPropEff = new PropEffectMgr(Cam, Resources.Load<GameObject>("AnsEffect/eff_feixing_cf-1"), transform.parent, transform);
            this.prop = prop;

            slider.gameObject.SetActive(false);

            // These are the three IDs PropBhv.CallMethod branches on, shifted by the index; PIndex
            // 2 registers 3011, 3031 and 3021.
            IDs.Add((short)(3009 + prop.PIndex));
            IDs.Add((short)(3029 + prop.PIndex));
            IDs.Add((short)(3019 + prop.PIndex));
            return true;
        }
        else
            return false;
    }

    protected void Update()
    {
        prop.Update();
        slider.value = prop.timerPer;
        // A zero timer disables the component, which stops these Update calls, and hides the
        // slider until PropStartEffect enables both again.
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

    protected override void PropOnClick()
    {
        base.PropOnClick();
    }

    protected override void PropStartEffect(object obj)
    {
        GlobalUIManager.Instance.PlayBgMusic(PbgM);
        enabled = true;
        slider.gameObject.SetActive(true);
    }

    protected override void PropEndEffect()
    {
        GlobalUIManager.Instance.PlayBgMusic();
        enabled = false;
        slider.gameObject.SetActive(false);
    }
}
