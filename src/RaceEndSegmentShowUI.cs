/*
 * Extends the base segment display with a row of star toggles under StarTrans. The toggles are
 * cloned from StarObject and kept in StarObjectList for reuse across updates. When
 * SegmentAllStarNum is 0 it hides the stars and shows the "+N" label instead.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于接受段位等级内容 因为界面切换的原因内存中其实是 段位段位左方的当前段位 
/// </summary>
public class RaceEndSegmentShowUI : UpdateSegmentShowUI {

    [SerializeField]
    protected UIGrid StarTrans;
    [SerializeField]
    protected UIToggle StarObject;
    [SerializeField]
    protected UILabel StarlabelObject;
    protected List<UIToggle> StarObjectList; 



   
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void UpdateSegmentUI(SegmentBodyData segmentBody)
    {
        base.UpdateSegmentUI(segmentBody);
        //实例化出segmentBody.SegmentAllStarNum颗星星
        if (StarObjectList == null)
        {
            StarObjectList = new List<UIToggle>();
        }
        int allstarnum = segmentBody.SegmentAllStarNum;
        if (allstarnum == 0)
        {
            foreach (var item in StarObjectList)
            {
                var obj = item;
                obj.gameObject.SetActive(false);
            }
            
        }
        else
        {

            int listcount = StarObjectList.Count;

            // The loop visits both cached and needed clones. With 5 total stars and none cached it
            // makes 4 clones; a later update to 3 total still visits all 4 and hides the last 2.
            for (int i = 0; i < Mathf.Max(listcount, allstarnum - 1); i++)
            {
                UIToggle item = null;
                if (i >= listcount)
                {
                    GameObject go = GameObject.Instantiate(StarObject.gameObject, StarTrans.transform.position, StarTrans.transform.rotation) as GameObject;
                    go.transform.SetParent(StarTrans.transform);
                    go.transform.localScale = Vector3.one;
                    item = go.GetComponent<UIToggle>();
                    StarObjectList.Add(item);
                }
                else
                {
                    item =StarObjectList[i];
                }
                // With SegmentStarNum 2, clone 0 is unchecked and clones 1 to 3 are checked.
                item.value = i >=(segmentBody.SegmentStarNum-1);
                item.gameObject.SetActive(i < (allstarnum-1));
            }

            // StarObject itself stands in for one more star and is checked only when
            // SegmentStarNum is 0.
            StarObject.value = allstarnum > 0 ? segmentBody.SegmentStarNum == 0 : false;
            StarTrans.Reposition();

        }
        StarObject.gameObject.SetActive(allstarnum > 0);
        StarlabelObject.text = "+" + segmentBody.SegmentStarNum;
        if (allstarnum == 0)
        {
            StarlabelObject.gameObject.SetActive(true);
        }
        else
        {
            StarlabelObject.gameObject.SetActive(false);
        }
    }
}
