/*
 * UGUI counterpart of the level list. It builds one entry per LevelT row, reads fields by name
 * through IData.GetValue, and puts all entries in one ToggleGroup. A LevelConfig keeps each
 * level's isActive flag as a string. LoadConfig loads the saved file and shows an unlock message
 * for each level whose flag differs from the saved one and is now active. It then records the
 * current flags and saves them.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class LevelUIManager : UIBase{

    public GameObject MessabeObj;
    GameObject Messagetitle;
    GameObject Messagegrade;


    LevelConfig LC;
    public override void m_Start()
    {
        Messagetitle = MessabeObj.transform.Find("title").gameObject;
        Messagegrade = MessabeObj.transform.Find("grade").gameObject;

        LC = new LevelConfig();

        Transform Tran = this.gameObject.GetComponentInChildren<ScrollRect>().content;
        int count = MainFacade.Instance.GetTableCount("LevelT");

        if (count == -1)
            return;

        ToggleGroup togglegroup = this.gameObject.GetComponent<ToggleGroup>();

        for (int i = 0; i < count; i++)
        {


            IData des = (IData)MainFacade.Instance.GETTableData("LevelT", (i + 1).ToString());

            GameObject clone =
                Instantiate(Resources.Load("leveliTem", typeof(GameObject))) as GameObject;

            clone.transform.parent = Tran;
            clone.transform.localScale = new Vector3(1, 1, 1);
            clone.transform.localRotation = Quaternion.identity;
            clone.transform.SetAsLastSibling();

            LevelUI levelui = clone.GetComponent<LevelUI>();
            // The lookup is case-insensitive on public instance members. The casts require the
            // row's members to hold an int or a string.
            levelui.gradeIndex = (int)des.GetValue("SerialNum", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            levelui.LevelInit();
            levelui.LevelName = (string)des.GetValue("Title", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            levelui.gradeLevel = (int)des.GetValue("DifficultyGrade", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            levelui.gradeActive = (int)des.GetValue("ActiveGrade", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            levelui.CheckActive(MainFacade.Instance.GetGrade());

            Toggle toggleui = clone.GetComponent<Toggle>();
            toggleui.group = togglegroup;
            // All toggles start off, so no level is preselected.
            toggleui.isOn = false;
            LC.AddMap(levelui.gradeIndex, "isActive", levelui.IsActive.ToString());
        }

        StartCoroutine(LoadConfig(Tran));
    }

    IEnumerator LoadConfig(Transform Tran)
    {
        // The config is read from the persistent data folder each time the screen starts, and the
        // comparison below uses what it holds after this call.
        LC.Initional(Application.persistentDataPath + "/level.xml");

        yield return new WaitForSeconds(0);

        for (int i = 0; i < Tran.childCount; i++) {

            LevelUI levelui = Tran.GetChild(i).GetComponent<LevelUI>();

            // Only a change to active shows the notice; a level that became locked is just
            // recorded.
            if (!LC.IsEquals(levelui.gradeIndex, "isActive", levelui.IsActive.ToString()) && levelui.IsActive) {

                MessabeObj.SetActive(true);
                Messagetitle.GetComponent<Text>().text = "恭喜解锁关卡 " + levelui.LevelName;
                Messagegrade.GetComponent<Text>().text = "难度等级 " + levelui.gradeLevel + "级";
                yield return new WaitForSeconds(2f);
            }

            // Records the current flag for every level, so the next visit shows no repeat notices.
            LC.AddMap(levelui.gradeIndex, "isActive", levelui.IsActive.ToString());
        }

        LC.SaveInfoToLocal();
        MessabeObj.SetActive(false);

        yield return new WaitForSeconds(0);
    }

}
