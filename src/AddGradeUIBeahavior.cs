/*
 * Drives the level-up popup: a reward summary is shown, the effect replays and the Enter button
 * forwards to the level-up call. OnEnable turns all UI colliders off and then schedules them back
 * on through GlobalUIManager, so nothing behind the popup reacts while the effect starts. ShowInfo
 * fills two reward slots from an ArrayList shaped like the one UserSystem.AddGradeReward returns:
 * the EmpData row first, then one prop name per reward item.
 */
using UnityEngine;
using System.Collections;

public class AddGradeUIBeahavior : MonoBehaviour {
    public GameObject gradeTxt;
    public GameObject coinsTxt;
    public GameObject BtnEnter;
    public GameObject PropOne;
    public GameObject PropTwo;
    protected void Awake()
    {
        BtnEnter.GetComponent<UIButton>().onClick.Add(new EventDelegate(EnterOnClick));
    }

    void OnEnable()
    {
        GlobalUIManager.Instance.StartIEMethod(0, GlobalUIManager.Instance.NotActveAllUICollider);
        GlobalUIManager.Instance.StartIEMethod(3, GlobalUIManager.Instance.ActiveAllUICollider);

        // Restarting the clip currently on layer 0 from normalized time 0 makes the level-up
        // effect replay each time the popup is re-enabled.
        Animator anim = GameUtility.FindDeepChild<Animator>(this.gameObject, "eff_shengji/gongxishengji");
        string clip = anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        anim.Play(clip, 0, 0);
    }

    public void ShowInfo(object data)
    {
        ArrayList alist = (ArrayList)data;
        string Prop1 = string.Empty;
        string Prop2 = string.Empty;
        int num1 = 0;
        int num2 = 0;
        // Index 0 holds the EmpData, so counting starts at 1. For example, [emp,
        // "A","B","A","B","A"] gives Prop1 "A" with num1 3 and Prop2 "B" with num2 2; every name
        // that differs from the first one adds to num2.
        if (alist.Count > 1)
        {
            Prop1 = (string)alist[1];
            for (int i = 1; i < alist.Count; i++)
            {
                string str = (string)alist[i];
                Debug.Log(str);
                if (Prop1 == str)
                {
                    num1 += 1;
                }
                else
                {
                    if (string.IsNullOrEmpty(Prop2))
                    {
                        Prop2 = str;
                    }
                    num2 += 1;
                }
            }
        }
        EmpData temp = (EmpData)alist[0];
        gradeTxt.GetComponent<UILabel>().text = temp.Grade.ToString();
        coinsTxt.GetComponent<UILabel>().text = ("+" + temp.RewardCoins.ToString());
        UISprite sp1 = PropOne.transform.Find("Prop").GetComponent<UISprite>();
        UILabel lb1 = PropOne.transform.Find("Label").GetComponent<UILabel>();
        UISprite sp2 = PropTwo.transform.Find("Prop").GetComponent<UISprite>();
        UILabel lb2 = PropTwo.transform.Find("Label").GetComponent<UILabel>();

        if (!string.IsNullOrEmpty(Prop1))
        {
            // The sprite name comes from the SerialNum column of the PropT row for this prop, so
            // the row must exist for the name.
            int serinum = (int)((IData)GameFacade.Instance.GETTableData("PropT", Prop1)).GetValue("SerialNum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance);
            sp1.spriteName = "daoju_" + serinum;
            lb1.text = "+" + num1.ToString();
            sp1.enabled = true;
            lb1.enabled = true;
        }
        else
        {
            // With no reward props, both slots are hidden rather than left showing a previous
            // popup's values.
            sp1.enabled = false;
            lb1.enabled = false;
        }
        if (!string.IsNullOrEmpty(Prop2))
        {
            int serinum = (int)((IData)GameFacade.Instance.GETTableData("PropT", Prop2)).GetValue("SerialNum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance);
            sp2.spriteName = "daoju_" + serinum;
            lb2.text = ("+" + num2.ToString());
            sp2.enabled = true;
            lb2.enabled = true;
        }
        else
        {
            sp2.enabled = (false);
            lb2.enabled = false;
        }
    }

    private void EnterOnClick()
    {
        Debug.Log("AddGrade");
        GameFacade.Instance.AddGrade();
    }
}
