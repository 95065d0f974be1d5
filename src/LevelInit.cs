/*
 * Builds the level-select list. InitSub reads the user grade (call 1110) and the level table (call
 * 4003), then InitLeveI instantiates one levelNGUI prefab per table row under the first child,
 * initializing each and waiting for end of frame between rows. After the last row it enables and
 * repositions the UIGrid, refreshes the scroll view, and after 0.2 s sizes the page indicator from
 * the cell and panel widths.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class LevelInit : BaseBhv
{
    private IGetTableITemFromIndex levelTable;

    /// <summary>
    /// 关卡选点
    /// </summary>
    private FindSisterSelectPoint findpoint;
    public LevelInit()
    {
    }
    /// <summary>
    /// Stays -1 until InitSub reads the grade; InitSub sets it before starting the coroutine, so
    /// every item's CheckActive sees the real value.
    /// </summary>
    int userGrade = -1;
    private IEnumerator InitLeveI()
    {
        int lcount = levelTable.GetTableCount();
        for (int i = 0; i < lcount; i++)
        {
            GameObject clone = Instantiate(Resources.Load("levelNGUI", typeof(GameObject))) as GameObject;
            clone.transform.parent = transform.GetChild(0);
            clone.transform.localScale = new Vector3(1.0F, 1.0F, 1.0F);
            clone.transform.localRotation = Quaternion.identity;
            clone.transform.SetAsLastSibling();
            yield return SetITemValue(clone, i);
        }
        UIGrid grid = gameObject.GetComponentInChildren<UIGrid>();
        grid.enabled = true;
        grid.Reposition();
        gameObject.GetComponent<UIScrollView>().UpdatePosition();
        int pw = transform.parent.Find("Size").GetComponent<UIWidget>().width;
        StartCoroutine(InitSelectPoint(grid.cellWidth,pw,lcount));
    }
    /// <summary>
    /// 初始化选关组件的值
    /// </summary>
    /// <param name="go"></param>
    /// <param name="lindex"></param>
    private IEnumerator SetITemValue(GameObject go, int lindex)
    {
        BaseLevelData des = (BaseLevelData)levelTable.GetObjFromIndex(lindex);
        LevelNGUI levelui = go.GetComponent<LevelNGUI>();
        levelui.Init(des.SerialNum, des.DifficultyGrade, des.ActiveGrade,des.Title);
        levelui.CheckActive(userGrade);
        yield return new WaitForEndOfFrame();
         
    }
    protected override void InitSub(params object[] data)
    {
        BehaviorState bs = new BehaviorState();
        BehaviorState bs2 = new BehaviorState(); 
        CallBehavoirMethod(1110, bs2);
        CallBehavoirMethod(4003, bs);
        userGrade = (int)bs2.BehaviorData;
        levelTable = (IGetTableITemFromIndex)bs.BehaviorData;
        findpoint = GameUtility.FindDeepChild<FindSisterSelectPoint>(transform.parent.gameObject, "selectPoint");
        StartCoroutine(InitLeveI());
    }
    private IEnumerator InitSelectPoint(float cellWidth,float pwidth,int count)
    {
        yield return new WaitForSeconds(0.2f);
        // scount is how many cells fit across the panel and pointnum the pages needed. Example:
        // width 1000, cell 240 and 10 levels give scount 4, then 10/4 = 2, and remainder 2 adds
        // one, so 3 points; with 3 levels, 3/4 = 0 falls to the last branch and gives 1.
        int scount = Mathf.RoundToInt( pwidth / cellWidth);
        int pointnum = scount == 0 ? 0 : count / scount;
        if(scount == 0){
            pointnum = Mathf.RoundToInt(count * cellWidth / pwidth);
        }else if(pointnum > 0){
            if(count % scount > 0){
                pointnum+=1;
            }
        }else{
            pointnum+=1;
        }
        Debug.Log("个数：" + pointnum);
        findpoint.InitPoint(pointnum,string.Empty);
    }
}
