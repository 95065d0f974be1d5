/*
 * Runs the failure panel, which offers going back, continuing and restarting the question.
 */
using UnityEngine;

public class FailedUIBehavior : MonoBehaviour
{
    public GameObject back;
    public GameObject continueobj;
    public GameObject resetobj;
    public GameObject Propmt;
    void Start()
    {
        back.GetComponent<UIButton>().onClick.Add(new EventDelegate(REback));
        continueobj.GetComponent<UIButton>().onClick.Add(new EventDelegate(contunueans));
        resetobj.GetComponent<UIButton>().onClick.Add(new EventDelegate(resetans));
    }

    void OnEnable()
    {

        // Both effect animators restart from the beginning each time the panel opens.
        Animator anim1 = GameUtility.FindDeepChild<Animator>(this.gameObject, "eff_shibai/shibai");
        string clipname1 = anim1.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        anim1.Play(clipname1, 0, 0);

        Animator anim2 = GameUtility.FindDeepChild<Animator>(this.gameObject, "eff_shibai/shuye");
        string clipname2 = anim2.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        anim2.Play(clipname2, 0, 0);

    }

    void REback()
    {
        GameFacade.Instance.LoadLastScene();
    }

    void contunueans()
    {
        // On success the launch area is realigned and the panel closes. Otherwise Propmt is shown,
        // or run again through m_Start if it is already visible.
        if (GameFacade.Instance.AnsContinue(100, 100))
        {
            GameFacade.Instance.dispatchEvent("UpdateFashePosition", null);
            this.gameObject.SetActive(false);
        }
        else
        {
            if (!Propmt.activeInHierarchy)
            {
                Propmt.SetActive(true);
            }
            else
            {
                Propmt.GetComponent<UIBase>().m_Start();
            }
        }
    }

    void resetans()
    {
        // Active icons are cleared before the question is set up again.
        GameFacade.Instance.dispatchEvent("ClearAnsIcons", null);
        GameFacade.Instance.InitQuestion();
        this.gameObject.SetActive(false);
    }


}
