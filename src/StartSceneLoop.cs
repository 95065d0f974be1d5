/*
 * Start-scene loop. It builds a StartFacade, starts the UI, and resets FindSisterManager with no
 * init callback; Dispose tears down the UI and clears the shared loop instance.
 */
using UnityEngine;

public class StartSceneLoop : BaseLoop {

    protected override void m_Start()
    {

        GF = new StartFacade();
        GF.Init();
        UIM.m_Start();
        GF.registerEvent("Dispose", Dispose);

        FindSisterManager.Instance.Dispose();
        FindSisterManager.Instance.Init(null);
    }

    public override string NAME()
    {
        return "StartSceneLoop";
    }
    protected override void Dispose(object data)
    {
        UIM.Dispose();
        BaseLoop.Instance = null;
    }
}
