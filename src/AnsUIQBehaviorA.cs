/*
 * Shows each key of a Hashtable from the ShowQuestionInfo event together with its count, one label
 * per key.
 */
using UnityEngine;
using System.Collections;

public class AnsUIQBehaviorA : UIBase
{
    public GameObject[] QuestionTxts;

    GameFacade GSM;
	public override void m_Start()
	{
        GSM = GameFacade.Instance;
        GSM.registerEvent("ShowQuestionInfo", ShowQuestionInfos);
	}

    void ShowQuestionInfos(object data)
    {
        Hashtable keyValuePairs = (Hashtable)data;
        if (keyValuePairs == null)
            return;
        if (data != null && keyValuePairs.Count > 0)
        {
            int i = 0;
            // Keys come in Hashtable enumeration order. Keys beyond the label count are ignored,
            // unused labels are cleared, and an empty table leaves the labels unchanged.
            foreach (var item in keyValuePairs.Keys)
            {
                if (i < QuestionTxts.Length)
                {
                    string str = (string)item;
                    string name = str.Substring(1, str.Length - 1);

                    QuestionTxts[i].GetComponent<UILabel>().text = item +"X"+ ((int)keyValuePairs[item]).ToString();
                    i++;
                }
            }

            for (int j = i; j < QuestionTxts.Length; j++)
            {
                QuestionTxts[j].GetComponent<UILabel>().text = string.Empty;
            }
        }

    }
}
