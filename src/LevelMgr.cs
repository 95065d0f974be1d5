/*
 * Captures the LevelInit and LevelActive behaviors as they register by type name and calls Init on
 * both in InitSub.
 */
using UnityEngine;

public class LevelMgr : BaseMgr
{

    public LevelMgr()
    {
    }

    protected BaseBhv LInit { get; set; }
    protected BaseBhv lActive { get; set; }

    protected override void InitSub(params object[] data)
    {
        // Both must have registered before InitSub runs.
        LInit.Init();
        lActive.Init();
    }

    protected override void RegistBhv(string type, BaseBhv bhv)
    {
        switch (type)
        {
            // Registrations under any other name are ignored.
            case "LevelInit":
                LInit = bhv;
                break;
            case "LevelActive":
                lActive = bhv;
                break;
        }
    }
}
