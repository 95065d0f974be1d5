/*
 * Button for the auto-answer prop. InitSub binds it to its PropT row, listens for "UPropAUTOaNS"
 * and finds the child "eff". When the event fires, a coroutine disables the icon buttons, pauses
 * answering and shows the effect for two seconds. It then re-enables the buttons, resumes
 * answering and calls PlayAutoEff. Each frame, the slider shows the prop's remaining time and is
 * hidden while that value is zero.
 */
using UnityEngine;
using System.Collections;

public class PropUIAutoAns : PropUIBehavior {
    public UISlider slider;
    GameObject autoeff;
    protected override void InitSub()
    {
        GameFacade.Instance.registerEvent("UPropAUTOaNS", AutoAns);
        PropData pd = (PropData)GameFacade.Instance.GetObjFromIndex("PropT", PropAutoAns.PINDEX - 1);
        PropName = pd.Name;
        PIndex = pd.SerialNum;
        autoeff = transform.Find("eff").gameObject;
    }
    void AutoAns(object data)
    {
        StartCoroutine(AutoAnsEvet());
    }

    IEnumerator AutoAnsEvet()
    {
        GameFacade.Instance.dispatchEvent("IconBtnActive", new object[] { false });
        GameFacade.Instance.gameState.SetState(AnsState.Pause);
        autoeff.SetActive(true);
        autoeff.GetComponent<PropUIEffPlay>().Play();
        yield return new WaitForSeconds(2f);
        autoeff.SetActive(false);
        GameFacade.Instance.dispatchEvent("IconBtnActive", new object[] { true });
        GameFacade.Instance.gameState.SetState(AnsState.Answering);
        GameFacade.Instance.PlayAutoEff();
    }
    /// <summary>
    /// A five-second variant that ends in AutoAnswer instead of PlayAutoEff.
    /// </summary>
    IEnumerator AutoAnsEvet1()
    {
        GameFacade.Instance.dispatchEvent("IconBtnActive", new object[] { false });
        GameFacade.Instance.gameState.SetState(AnsState.Pause);
        autoeff.SetActive(true);
        autoeff.GetComponent<PropUIEffPlay>().Play();
        yield return new WaitForSeconds(5f);
        autoeff.SetActive(false);
        GameFacade.Instance.gameState.SetState(AnsState.Answering);
        GameFacade.Instance.AutoAnswer();
    }
    protected override void Update()
    {
        base.Update();
        if (timerPer == 0)
        {
            // activeInHierarchy is checked first, so SetActive runs only when visibility actually
            // has to change.
            if (slider.gameObject.activeInHierarchy)
                slider.gameObject.SetActive(false);
        }
        else
        {
            if (!slider.gameObject.activeInHierarchy)
                slider.gameObject.SetActive(true);
        }
        slider.value = this.timerPer;
    }
}
