/*
 * Button for the double-coins prop. It binds to its PropT row and slider, switches the background
 * music to PbgM on click, and shows a slider for the remaining prop time that is hidden while the
 * value is zero.
 */
using UnityEngine;

public class PropUIdoubleCoins : PropUIBehavior
{
    public GameObject sliderObj;
    protected UISlider slider;
    public AudioClip PbgM;
    protected override void InitSub()
    {
        PropData pd = (PropData)GameFacade.Instance.GetObjFromIndex("PropT", PropdoubleCoins.PINDEX - 1);
        PropName = pd.Name;
        PIndex = pd.SerialNum;
        slider = sliderObj.GetComponent<UISlider>();
    }
    protected override void OnClick()
    {
        base.OnClick();
        // The music switch runs after base.OnClick whatever the game state was.
        GlobalUIManager.Instance.PlayBgMusic(PbgM);
    }
    protected override void Update()
    {
        base.Update();
        if (timerPer == 0)
        {
            if (sliderObj.activeInHierarchy)
                sliderObj.SetActive(false);
        }
        else
        {
            if (!sliderObj.activeInHierarchy)
                sliderObj.SetActive(true);
        }
        slider.value = this.timerPer;
    }
}
