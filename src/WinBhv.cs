/*
 * Shows the level-complete panel. Method 5006 supplies a RewardData directly or, failing that,
 * fetches one through method 1205. UpdateInfo then opens the panel, replays the star and level-up
 * effects, and fills in time, experience, stars and round markers. The next button resumes the
 * panel animation and, 3.4 s later, sends the stored experience through 1103, calls 1109 and hides
 * the panel.
 */
using UnityEngine;
using System.Collections;

public class WinBhv : BaseBhv
{
    public GameObject mContainer;
    public GameObject nextbtn;
    public GameObject timertxt;
    public GameObject EMPReward;
    public GameObject qindex; 
    public GameObject[] StarReward;
    GameObject eff_tizuwancheng;
    float EMPValue;
    protected override void InitSub(params object[] data)
    {
    }

    /// <summary>
    /// Stars start at zero scale so their tweens grow them from nothing.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        nextbtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(nextquestions));
        eff_tizuwancheng = GameUtility.FindDeepChild(this.gameObject, "mContainer/eff_tizuwancheng").gameObject;
        SetStarZero();
    }

    void StarAnimation()
    {
        for (int i = 0; i < StarReward.Length; i++)
        {
            // Resetting before PlayForward makes the scale tween restart each time the panel
            // opens.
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

    public override void UpdateInfo(params object[] data)
    {
        mContainer.SetActive(true);
        nextbtn.GetComponent<BoxCollider>().enabled = true;
        // The panel animator stays frozen until the next button sets its speed back to 1.
        mContainer.GetComponentInChildren<Animator>().speed = 0;
        StarAnimation();
        eff_tizuwancheng.SetActive(true);
        RewardData rewardData = (RewardData)data[0];
        float EmpiricalValue = (float)rewardData.EmpiricalValue;
        StarState Star = rewardData.Star;
        int Timer = rewardData.Timer;
        ShowWinInfo((int)EmpiricalValue, (int)Star, Timer, rewardData.Qdcount);
        var ef = GameUtility.FindDeepChild<Animator>(mContainer, "eff_shengji/gongxishengji");
        // Replays the level-up animator's current clip from its start.
        var name = ef.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        ef.Play(name,0,0);
    }
    private void ShowWinInfo(int emp, int star, int _time, int _count)
    {
        // Example: 125 s gives min 2 and second 5, shown as 02:05; for times under a minute,
        // second is the time itself.
        int min = _time / 60;
        int second = (min == 0) ? _time : _time % 60;
        string minStr = (min >= 10) ? min.ToString() : "0" + min.ToString();
        string secondStr = (second >= 10) ? second.ToString() : "0" + second.ToString();
        // 更新答题时间
        timertxt.GetComponent<UILabel>().text = "使用时间：" + minStr + ":" + secondStr;
        EMPReward.GetComponent<UILabel>().text = "经验值+" + emp.ToString() + "点";

        // The first three entries are toggled by the star count: a count of 2 lights entries 0 and
        // 1 and darkens entry 2.
        if (star <= StarReward.Length)
        {
            //如果得分数小于等于星的总数，则筛选出亮太阳和灭太阳
            for (int i = 0; i < 3; i++)
            {
                //false 为深色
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

        EMPValue = emp;

        // Shows one marker per round. With _count 3, children 0 to 2 are shown in state 2 and
        // child 2 is marked last; the rest are hidden before the grid is laid out again.
        for (int i = 0; i < qindex.transform.childCount; i++)
        {
            var q = qindex.transform.GetChild(i).gameObject;
            if (i < _count)
            {
                q.SetActive(true);
                var a = q.GetComponent<ASAnsCUIBehavoir>();
                a.SetState(2);
                if (i == _count - 1)
                {
                    a.IsLast(true);
                }
                else
                {
                    a.IsLast(false);
                }
            }
            else
            {
                q.SetActive(false);
            }
        }
        qindex.GetComponent<UIGrid>().Reposition();
    }
    /// <summary>
    /// Disabling the collider blocks repeat presses until the panel is opened again.
    /// </summary>
    private void nextquestions()
    {
        eff_tizuwancheng.SetActive(false);
        nextbtn.GetComponent<BoxCollider>().enabled = false;
        mContainer.GetComponentInChildren<Animator>().speed = 1;
        mContainer.transform.Find("eff_jingyan").gameObject.SetActive(true);
        StartCoroutine(nextquetion());
    }

    IEnumerator nextquetion()
    {
        // The 3.4 s wait lets the experience effect play before the reward is applied.
        yield return new WaitForSeconds(3.4f);
        SetStarZero();
        mContainer.transform.Find("eff_jingyan").gameObject.SetActive(false);
        CallBehavoirMethod(1103, null, (int)EMPValue);
        CallBehavoirMethod(1109, null);
        EMPValue = 0;
        mContainer.SetActive(false);
    }

    protected override void InitID()
    {
        this.IDs.Add(5006);
    }

    /// <summary>
    /// Only 5006 is handled. A first argument that is not a RewardData triggers a query through
    /// 1205, and the panel is updated only if that query returns data.
    /// </summary>
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        if (id == 5006)
        {
            if (data[0] != null && GameTool.IsEqualClass(data[0], "RewardData"))
            {
                this.UpdateInfo(data[0]);
            }
            else
            {
                BehaviorState state = new BehaviorState();
                this.CallBehavoirMethod(1205, state);
                if (state.BehaviorData != null)
                    this.UpdateInfo(state.BehaviorData);
            }
        }
    }
}
