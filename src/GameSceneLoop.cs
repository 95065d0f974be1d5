/*
 * Main loop for the game scene. Awake builds the GameFacade from the FindSisterManager user and
 * table systems after the base setup, Update forwards to m_Update, and m_Start closes the loading
 * screen.
 */
using UnityEngine;

public class GameSceneLoop : BaseLoop
{
    public UILabel lable;
	// Update is called once per frame
	void Update () 
    {
        m_Update();

	}
    protected override void Awake()
    {
        base.Awake();
        GF = new GameFacade(FindSisterManager.Instance.userSystem, FindSisterManager.Instance.tableSystem);

    }
    protected override void m_Start()
    {
        base.m_Start();
        LoadingManager.Instance.CloseLoadSence();
    }

    protected override void m_Update()
    {
        base.m_Update();
    }
    public override string NAME()
    {
        return "GameSceneLoop";
    }
}
