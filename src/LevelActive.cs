/*
 * Announces newly unlocked levels once the level list is filled. InitSub caches the close button,
 * reads the stored grade through call 1112 and starts InitActiveInfo. That coroutine shows the
 * message for each active level above that grade, selects the grade-1 toggle, and passes the last
 * announced grade to call 1111. The close button's handler is added only after that walk ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
public class LevelActive : BaseBhv
{
    private int activel;
    public UISprite Messagetitle;
    public UISprite Messagegrade;
    public GameObject MessabeObj;
    private UIButton btnclose;

    public LevelActive()
    {
    }
    private IEnumerator InitActiveInfo()
    {
        Transform Tran = this.transform.parent.Find("levelITems").GetChild(0);
        // LevelInit 每帧加一个关卡：等关卡表的关卡都在
        BehaviorState table = new BehaviorState();
        CallBehavoirMethod(4003, table);
        while (Tran.childCount < ((IGetTableITemCount)table.BehaviorData).GetTableCount())
            yield return null;
        // Defaults to the stored grade, so it is reported unchanged when nothing new is found;
        // with stored grade 2 and active levels 3 and 4 it ends at 4.
        int alindex = activel;
        for (int i = 0; i < Tran.childCount; i++)
        {
            LevelNGUI levelui = Tran.GetChild(i).GetComponent<LevelNGUI>();
            if (levelui.gradeIndex > activel && levelui.IsActive)
            {
                MessabeObj.SetActive(true);
                Messagetitle.GetComponent<UISprite>().spriteName = "youxijiesuo_" + levelui.gradeIndex;
                Messagegrade.GetComponent<UISprite>().spriteName = "youxijiesuo_nandudengjishuz" + levelui.difficultyLevel;
                // Each message holds for two seconds before the next level can overwrite the
                // sprites.
                yield return new WaitForSeconds(2f);
                alindex = levelui.gradeIndex;
            }
            if (levelui.gradeIndex == 1)
            {
                levelui.gameObject.GetComponent<UIToggle>().value = true;
                FindSisterManager.Instance.levelindex = 1;
            }
        }
        yield return new WaitForSeconds(0f);
        yield return new WaitForEndOfFrame();
        CallBehavoirMethod(1111, null, alindex);
        btnclose.onClick.Add(new EventDelegate(()=>
        {
            this.MessabeObj.SetActive(false);
        }));
    }
    protected override void InitSub(params object[] data)
    {
        Transform btn = MessabeObj.transform.Find("btn");
        btnclose = btn.GetComponent<UIButton>();
        BehaviorState BS = new BehaviorState();
        CallBehavoirMethod(1112, BS);
        activel = (int)BS.BehaviorData;
        StartCoroutine(InitActiveInfo());
    }
}
