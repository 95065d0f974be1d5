/*
 * Wires up the main menu. The mode toggle shows the inverse of FindSisterManager.ArOrJieNeng and
 * writes the inverse back when changed. Two buttons load scenes, and each child UI manager is
 * started. The back button returns to the previous scene and resets the game state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainUIManager : BaseUIManager {

    [Header("backmenu")]
    public GameObject back;
    public GameObject SingleBtn;
    public GameObject Model;
    public GameObject urlObj;

    public override void m_Start()
    {
        Model.GetComponent<UIToggle>().onChange.Add(new EventDelegate(ChangeState));
        Model.GetComponent<UIToggle>().Set(!FindSisterManager.Instance.ArOrJieNeng);

        urlObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(()=> 
        {
            MainFacade.Instance.LoadScene("1-url");
        }));


        SingleBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(()=> {
            MainFacade.Instance.LoadScene("3-Game");
        }));


        if (UIManagers != null){
            for (int i = 0; i < UIManagers.Length; i++){
                // The user-info manager receives the facade through Init before m_Start, because
                // its m_Start logs an error and returns without one.
                if (UIManagers[i].NAME() == "UserInfoUIManager")
                {
                    UserInfoNGUIManager userInfo = (UserInfoNGUIManager)UIManagers[i];
                    userInfo.Init(MainFacade.Instance);
                }

                UIManagers[i].m_Start();
            }
        }

        GuideMgr.Instance.gameObject.GetComponent<BoxCollider>().enabled = false;
        GuideMgr.Instance.gameObject.SetActive(false);



        back.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => {

            MainFacade.Instance.LoadLastScene();
            Dispose();
            GlobalUIManager.Instance.StopBgMusic();
            // Clearing IsInGame makes MainSceneLoop take its first-entry path next time.
            FindSisterManager.Instance.IsInGame = false;
            FindSisterManager.Instance.Dispose();

            //先登录后弹出背景才消失。。。
            var bg = FindObjectOfType<ConnectState>();
            if (bg != null)
                Destroy(bg.gameObject);
                           
        }));

        // Passes 0 and 1 to StartIEMethod, along with the methods that turn all UI colliders off
        // and back on.
        GlobalUIManager.Instance.StartIEMethod(0, GlobalUIManager.Instance.NotActveAllUICollider);
        GlobalUIManager.Instance.StartIEMethod(1, GlobalUIManager.Instance.ActiveAllUICollider);

    }

    void ChangeState()
    {
        FindSisterManager.Instance.ArOrJieNeng = !Model.GetComponent<UIToggle>().value;

    }
}
