/*
 * On start, runs the loading bar attached to MainGameBtn for the "2-Main" scene and triggers the
 * auto-login.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartUIManager : UIBase
{
    public GameObject MainGameBtn;

    void ARGameScene() {
        StartFacade.Instance.LoadScene("1-AR");
    }
    void MainGameScene()
    {
        Debug.Log("454565");
    }

    public override void m_Start()
    {

        MainGameBtn.GetComponent<StartLoading>().StartLoad("2-Main");
        ConnectState.Instance.AutoLogin();

    }
   

}
