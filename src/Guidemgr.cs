/*
 * Holds one child panel per GuideStep and shows one at a time. Start's init finds the seven panels
 * and the countdown label by path and files them in StepGoDict; it then hides them and deactivates
 * the root. ShowStep reactivates the root, turns on only the requested panel and, for
 * shootThreeTarget, restarts the countdown coroutine; GuideManager calls it at each stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideMgr : MonoBehaviour {

    public static GuideMgr Instance;
    Dictionary<GuideStep, GameObject> StepGoDict = new Dictionary<GuideStep, GameObject>();
    int currentStep;
    GameObject firstClick;
    GameObject movePhone;
    GameObject finishMovePhone;
    GameObject anyWhereShoot;
    GameObject finishiAnyWhereShoot;
    GameObject shootThreeTarget;
    GameObject guideFinish;
    
    UILabel labelCountDown;

    GuideStep guidestep;

    void Awake()
    {
        // The first GuideMgr to wake stays Instance; later ones do not replace it, and nothing
        // here clears it.
        if (Instance == null)
        { 
            Instance = this;
        }
    }

    void init()
    {
        firstClick = GameUtility.FindDeepChild(this.gameObject, "firstClick").gameObject;
        movePhone = GameUtility.FindDeepChild(this.gameObject, "movePhone").gameObject;
        finishMovePhone = GameUtility.FindDeepChild(this.gameObject, "finishMovePhone").gameObject;
        anyWhereShoot = GameUtility.FindDeepChild(this.gameObject, "anyWhereShoot").gameObject;
        finishiAnyWhereShoot = GameUtility.FindDeepChild(this.gameObject, "finishiAnyWhereShoot").gameObject;
        shootThreeTarget = GameUtility.FindDeepChild(this.gameObject, "shootThreeTarget").gameObject;
        guideFinish = GameUtility.FindDeepChild(this.gameObject, "guideFinish").gameObject;

        labelCountDown = GameUtility.FindDeepChild<UILabel>(this.gameObject, "shootThreeTarget/labelCountDown");

        // Dictionary.Add throws on a repeated key, so init must run only once per component.
        StepGoDict.Add(GuideStep.firstClick, firstClick);
        StepGoDict.Add(GuideStep.movePhone, movePhone);
        StepGoDict.Add(GuideStep.finishMovePhone, finishMovePhone);
        StepGoDict.Add(GuideStep.anyWhereShoot, anyWhereShoot);
        StepGoDict.Add(GuideStep.finishiAnyWhereShoot, finishiAnyWhereShoot);
        StepGoDict.Add(GuideStep.shootThreeTarget, shootThreeTarget);
        StepGoDict.Add(GuideStep.guideFinish, guideFinish);
        HideAll(null);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// The GameObject parameter is not read; every stored panel is hidden.
    /// </summary>
    public void HideAll(GameObject tmpt)
    {
        foreach (var item in StepGoDict.Values)
        {
            item.SetActive(false);
        }
    }
    public void ShowStep(GuideStep step, UIEventListener.VoidDelegate stepCallBack = null)
    {
        // Panels come from StepGoDict as filled by init; before Start has run only the root is
        // activated.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        foreach (var key in StepGoDict.Keys)
        {
            if (key == step)
            {
                StepGoDict[key].SetActive(true);
                if (step == GuideStep.shootThreeTarget)
                {
                    // Stopping by name matches the string-started coroutine, so a second
                    // shootThreeTarget restarts the countdown instead of running two.
                    StopCoroutine("countDownIenum");
                    StartCoroutine("countDownIenum", 3);
                }
            }
            else
            {
                StepGoDict[key].SetActive(false);
            }
        }

        if (stepCallBack != null)
        {
            stepCallBack(null);
        }
    }


	// Use this for initialization
	void Start () {
        init();
	}

    void clickCallBack(GameObject go)
    {
        Debug.Log("call back");
        ShowStep(GuideStep.finishiAnyWhereShoot);
    }
    //倍数加一 全部换算为秒加
    IEnumerator countDownIenum(int topNumber)
    {
        labelCountDown.gameObject.SetActive(true);
        // Example: topNumber 3 becomes 4, the loop shows 3, 2, 1 and 0 for one second each, and
        // the label hides after 4 s.
        topNumber++;
        while (topNumber > 0)
        {
            topNumber -=1;
            labelCountDown.text = topNumber.ToString();
            yield return new WaitForSeconds(1);
        }
        labelCountDown.gameObject.SetActive(false);

    }
    
}
