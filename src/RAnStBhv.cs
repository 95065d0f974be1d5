/*
 * Start-dialog variant that shows the question number and total as text labels instead of a step
 * row, and calls ServiceManager.AnsStart before the base StartAns.
 */
using UnityEngine;

public class RAnStBhv : AnStBhv
{
    protected override void SetqindexState(int qcount, int qindex)
    {
        index.GetComponent<UILabel>().text = "第" + qindex + "题";
        title.GetComponent<UILabel>().text = "题目总数" + qcount;
    }

    protected override void StartAns()
    {
        ServiceManager.Instance.AnsStart();
        base.StartAns();

    }
}
