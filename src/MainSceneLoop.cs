/*
 * Scene loop for the main menu. Awake creates the global object from its prefab if no
 * GlobalUIManager exists yet. On the first entry (IsInGame false), it shows the start UI, resets
 * FindSisterManager with Initional as its init callback, then auto-logs in and starts the music.
 * On later entries, it builds the facade at once and raises StartMainUI to open the main UI.
 */
using UnityEngine;
using System.Collections;

public class MainSceneLoop : BaseLoop {
    public UIBase StartUI;
    public GameObject Golbal;

    protected override void Awake()
    {
        if(GlobalUIManager.Instance ==null)
        {
            GameObject obj = Instantiate(Golbal) as GameObject;
            obj.name = "Golbal";
        }
        base.Awake();
    }

    protected override void m_Start()
    {
        //假若没有加载场景
        if (!FindSisterManager.Instance.IsInGame)
        {
            LoadingManager.Instance.CloseLoadSence();
            StartUI.m_Start();

            FindSisterManager.Instance.IsInGame = true;

            FindSisterManager.Instance.Dispose();
            FindSisterManager.Instance.Init(Initional);

            ConnectState.Instance.AutoLogin();

            GlobalUIManager.Instance.PlayBgMusic();

        }
        else
        {
            Initional();

            MainFacade.Instance.dispatchEvent("StartMainUI", null);
            StartUI.gameObject.SetActive(false);
            LoadingManager.Instance.CloseLoadSence();
        }

    }


    void Initional()
    {
        //更新场景的Facade
        GF = new MainFacade(FindSisterManager.Instance.userSystem, FindSisterManager.Instance.tableSystem);
        GF.Init();
        // The StartMainUI event activates and starts the main UI manager; StartLoading raises it
        // when its progress bar finishes.
        GF.registerEvent("StartMainUI", (object o) => { UIM.gameObject.SetActive(true); UIM.m_Start(); });
        GF.registerEvent("Dispose", Dispose);
    }


    protected override void m_Update()
    {
        base.m_Update();
    }

    public override string NAME()
    {
        return "MainSceneLoop";
    }

    //启动UI
    IEnumerator IEStart(float delay)
    {
        // Splits the delay into two waits. With 2 seconds, it waits 1, starts the UI and registers
        // Dispose, then waits 1 more and hides the loading UI.
        yield return new WaitForSeconds(delay * 0.5f);

        UIM.m_Start();
        GF.registerEvent("Dispose", Dispose);


        yield return new WaitForSeconds(delay * 0.5f);

        Loading.Instance.dispatchLoadingUI(false);
    }



}
