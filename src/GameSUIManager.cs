/*
 * Sets up the game-scene header. The back button returns to the last scene, and the label shows
 * the Title of the LevelT row for the selected level index. Each child manager is started, and the
 * one named "UserInfoUIManager" first gets the GameFacade through Init. All UI colliders are then
 * switched off at once and back on after one second.
 */
using UnityEngine;

public class GameSUIManager : BaseUIManager
{
    public GameObject back;
    public GameObject level;
    void ReturBack()
    {
        GameFacade.Instance.LoadLastScene();
    }
    public override void m_Start()
    {
        back.GetComponent<UIButton>().onClick.Add(new EventDelegate(ReturBack));
        XmlLevelData xld = (XmlLevelData)GameFacade.Instance.GETTableData("LevelT", FindSisterManager.Instance.levelindex.ToString());
        level.GetComponent<UILabel>().text = xld.Title;
        if (UIManagers != null)
        {
            for (int i = 0; i < UIManagers.Length; i++)
            {
                // The match is on NAME(), and the cast that follows throws if that manager is not
                // a UserInfoNGUIManager.
                if(UIManagers[i].NAME()== "UserInfoUIManager")
                {
                    UserInfoNGUIManager UIM = (UserInfoNGUIManager)UIManagers[i];
                    UIM.Init(GameFacade.Instance);
                }
                UIManagers[i].m_Start();
            }
        }
        GlobalUIManager.Instance.StartIEMethod(0f, GlobalUIManager.Instance.NotActveAllUICollider);
        GlobalUIManager.Instance.StartIEMethod(1f, GlobalUIManager.Instance.ActiveAllUICollider);
    }
    public override void Dispose()
    {
        if(UIManagers!=null)
        {
            for (int i = 0; i < UIManagers.Length; i++)
            {
                UIManagers[i].Dispose();
            }
        }
    }
}
