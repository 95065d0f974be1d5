/*
 * Refreshes the question text and counters whenever ShowQuestionInfo fires, first dispatching
 * ShowCoinsInfo with the current coins.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 问题信息显示
/// </summary>
public class otherAnsUIQBehavior : UIBase
{
    public GameObject qcontent;
    public GameObject qleftcount;
    public GameObject qallcount;
    GameFacade GSM;

    public override void m_Start()
    {
        GSM = GameFacade.Instance;
        GSM.registerEvent("ShowQuestionInfo", UpdateQInfo);
    }


    private void UpdateQInfo(object data)
    {
        ///更新金币信息
        GSM.dispatchEvent("ShowCoinsInfo", GSM.GetCoins());

        ArrayList ary = (ArrayList)data;
        // Expects [question string, int, total int], where the middle value is subtracted from the
        // total. For example, [q, 3, 10] shows 7 and /10. Any other count refreshes only the
        // coins.
        if (ary.Count == 3)
        {
            string q = (string)ary[0];
            string leftcount = ((int)ary[2] - (int)ary[1]).ToString();
            string all = ((int)ary[2]).ToString();
            qcontent.GetComponent<UILabel>().text = q+" ";
            qleftcount.GetComponent<UILabel>().text = leftcount+" ";
            qallcount.GetComponent<UILabel>().text = "/"+all+" ";
        }
    }

}
