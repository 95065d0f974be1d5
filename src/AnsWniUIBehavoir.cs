/*
 * Runs the win panel. ShowWinInfo writes the time used, the experience gained, the star toggles
 * and a row of finished question markers. Each activation restarts the star tweens and leaves the
 * panel animator paused at its first frame. The next button resumes the animator, and 3.4 seconds
 * later the stored experience is given to GameFacade and the panel hides; the back button calls
 * LoadLastScene.
 */
using UnityEngine;
using System.Collections;

public class AnsWniUIBehavoir : MonoBehaviour
{
    public GameObject backbtn;
    public GameObject nextbtn;
    public GameObject timertxt;
    public GameObject EMPReward;
    public GameObject qindex;
    public GameObject[] StarReward;
    GameObject eff_tizuwancheng;
    float EMPValue;
    void Awake()
    {
        backbtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(back));
        nextbtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(nextquestions));
        eff_tizuwancheng = transform.Find("eff_tizuwancheng").gameObject;
        // The stars sit at zero scale until their tweens play.
        SetStarZero();
    }

    void OnEnable()
    {
        // Re-enabled here because nextquestions disables it to block further clicks while its
        // coroutine runs.
        nextbtn.GetComponent<BoxCollider>().enabled = true;
        Animator anim = GetComponentInChildren<Animator>();
        string clipname = anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        anim.Play(clipname, 0, 0);
        anim.speed = 0;
        StarAnimation();
        eff_tizuwancheng.SetActive(true);

    }

    void StarAnimation()
    {
        for (int i = 0; i < StarReward.Length; i++)
        {
            StarReward[i].transform.GetChild(0).GetComponent<TweenScale>().ResetToBeginning();
            StarReward[i].transform.GetChild(0).GetComponent<TweenScale>().PlayForward();
        }
    }

    void SetStarZero()
    {
        for (int i = 0; i < StarReward.Length; i++)
        {
            StarReward[i].transform.GetChild(0).localScale = Vector3.zero;
          
        }
    }

    public void ShowWinInfo(int emp, int star, int _time, int _count)
    {
        int h = _time / 60;
        // Example: 125 seconds gives h 2 and _m 5, so the text is 02:05.
        int _m = h == 0 ? _time : _time % 60;

        string hstr = h >= 10 ? h.ToString() : "0" + h.ToString();
        string mstr = _m >= 10 ? _m.ToString() : "0" + _m.ToString();

        timertxt.GetComponent<UILabel>().text = "使用时间：" + hstr + ":" + mstr;
        EMPReward.GetComponent<UILabel>().text = "经验值+" + emp + "点";
        // Star toggles are set only when star fits within StarReward. The loop always touches
        // three entries, so at least three are needed; star 2 turns on the first two.
        if (star <= StarReward.Length)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i < star)
                {
                    StarReward[i].GetComponent<UIToggle>().value = true;
                }
                else
                {
                    StarReward[i].GetComponent<UIToggle>().value = false;
                }
            }
        }
        // Held until nextquetion adds it, then reset to 0.
        EMPValue = emp;
        // Each of the first _count markers is shown as finished, and the last of them is flagged.
        for (int i = 0; i < qindex.transform.childCount; i++)
        {
            GameObject child = qindex.transform.GetChild(i).gameObject;
            if (i < _count)
            {
                child.SetActive(true);

                ASAnsCUIBehavoir ab = child.GetComponent<ASAnsCUIBehavoir>();
                ab.SetState(2);

                if (i == _count - 1)
                    ab.IsLast(true);
                else
                    ab.IsLast(false);
            }
            else
            {
                child.SetActive(false);
            }
        }

        qindex.GetComponent<UIGrid>().Reposition();
    }

    void back()
    {
        GameFacade.Instance.LoadLastScene();
    }

    void nextquestions()
    {
        eff_tizuwancheng.SetActive(false);
        nextbtn.GetComponent<BoxCollider>().enabled = false;
        GetComponentInChildren<Animator>().speed = 1;
        transform.Find("eff_jingyan").gameObject.SetActive(true);
        
        StartCoroutine(nextquetion());
    }

    IEnumerator nextquetion()
    {

        yield return new WaitForSeconds(3.4f);

        SetStarZero();

        transform.Find("eff_jingyan").gameObject.SetActive(false);
        GameFacade.Instance.AddEmpiricalValue(EMPValue);
        EMPValue = 0;
        this.gameObject.SetActive(false);
    }
}
