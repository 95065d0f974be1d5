/*
 * Builds the NGUI level list from the LevelT table, then reports levels unlocked since the saved
 * progress and sizes the page indicator. m_Start spawns one item per frame. When all items exist,
 * the callback repositions the grid, starts LoadConfig and computes the indicator count from the
 * panel width. LoadConfig compares each level with the user's stored level, shows an unlock
 * message for each new one, and saves.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelNGUIManager : UIBase {
    public GameObject FindSisterSelectPoint;
    public GameObject MessabeObj;
    public GameObject Messagetitle;
    public GameObject Messagegrade;

    UserSystem us;
    bool iscanclose;

    public override void m_Start() {
        us = FindSisterManager.Instance.userSystem;
        iscanclose = false;

        UIGrid Grid = this.gameObject.GetComponentInChildren<UIGrid>();
        UIPanel Panel = this.gameObject.GetComponentInChildren<UIPanel>();
        Transform Tran = Grid.transform;

        int count = MainFacade.Instance.GetTableCount("LevelT");

        // A count of -1 means the table is unavailable, so no items are built.
        if (count == -1) return;

        StartCoroutine(InitLevelNGUI(Tran, count, () => {
            Grid.Reposition();
            this.gameObject.GetComponentInChildren<UIScrollView>().UpdatePosition();
            StartCoroutine(LoadConfig(Tran));

            int pw = this.transform.Find("Size").GetComponent<UIWidget>().width;
            StartCoroutine(InitSelectPoint(Grid.cellWidth, pw, count));
        }));

    }
    //初始化关卡
    IEnumerator InitLevelNGUI(Transform Tran, int count, UnityEngine.Events.UnityAction Callback = null) {
        for (int i = 0; i < count; i++) {
            // Table keys are the 1-based row numbers as strings, "1" up to count.
            var des = (XmlLevelData)MainFacade.Instance.GETTableData("LevelT", (i + 1).ToString());

            GameObject clone =
                Instantiate(Resources.Load("levelNGUI", typeof(GameObject))) as GameObject;

            clone.transform.parent = Tran;
            clone.transform.localScale = new Vector3(1, 1, 1);
            clone.transform.localRotation = Quaternion.identity;
            clone.transform.SetAsLastSibling();

            LevelNGUI levelui = clone.GetComponent<LevelNGUI>();
            levelui.Name = des.Title;
            levelui.gradeIndex = des.SerialNum;
            clone.name = des.SerialNum.ToString();
            levelui.LevelInit();
            levelui.difficultyLevel = des.DifficultyGrade;
            levelui.gradeActive = des.ActiveGrade;
            levelui.CheckActive(MainFacade.Instance.GetGrade());

            // Yields once per item, spreading the instantiation across frames before the callback
            // runs.
            yield return new WaitForEndOfFrame();
        }
        if (Callback != null)
            Callback();
    }
    //初始化指示点
    IEnumerator InitSelectPoint(float cellWidth, float pwidth,int count, UnityEngine.Events.UnityAction callback = null) {
        if (callback != null) callback();

        yield return new WaitForSeconds(.1f);

        // scount is how many cells fit in the panel width. pointnum is one point per full page
        // plus one for a partial page. For example, with width 600, cell 200 and 10 levels: scount
        // is 3 and 10/3 = 3, and the remainder of 1 adds a point, giving 4. With 2 levels, 2/3 =
        // 0, so the last branch gives 1.
        int scount = Mathf.RoundToInt(pwidth / cellWidth);
        int pointnum = scount == 0 ? 0 : count / scount;
        if (scount == 0) {
            // When a cell is wider than about twice the panel width, scount rounds to 0, so the
            // count comes from the total width instead: 10 cells of 300 on a width of 100 give 30.
            pointnum = Mathf.RoundToInt((count * cellWidth) / pwidth);
        }
        else if (pointnum > 0) {
            if (count % scount > 0)
                pointnum++;

        }
        else {
            pointnum++;
        }

        Debug.Log("个数：" + pointnum);

        FindSisterSelectPoint.GetComponent<FindSisterSelectPoint>().InitPoint(pointnum, string.Empty);
    }

    //遍历关卡
    IEnumerator LoadConfig(Transform Tran) {
        yield return new WaitForSeconds(.0f);

        for (int i = 0; i < Tran.childCount; i++) {
            LevelNGUI levelui = Tran.GetChild(i).GetComponent<LevelNGUI>();

            // Levels are walked in child order and the stored level is raised after each message,
            // so each newly unlocked level gets its own two-second notice.
            if (levelui.gradeIndex > us.GetALevel() && levelui.IsActive) {

                MessabeObj.SetActive(true);
                Messagetitle.GetComponent<UILabel>().text = levelui.Name;
                Messagegrade.GetComponent<UILabel>().text = levelui.difficultyLevel.ToString();
                yield return new WaitForSeconds(2f);
                us.SetALevel(levelui.gradeIndex);
            }

            // Level 1 starts selected, and its index becomes the default choice in
            // FindSisterManager.
            if (levelui.gradeIndex == 1) {
                levelui.gameObject.GetComponent<UIToggle>().value = true;
                FindSisterManager.Instance.levelindex = 1;
            }
        }

        us.Save(false);
        iscanclose = true;

        yield return new WaitForSeconds(.0f);
    }


    //解锁消息框
    public void hidejiesuo() {
        MessabeObj.SetActive(false);
        iscanclose = false;
    }


}
