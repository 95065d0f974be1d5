/*
 * The facade for the main scene. It wires in the given user and table systems and initializes a
 * new event system.
 */
using UnityEngine;

public class MainFacade : Facade
{
    public string NAME { get; private set; }

    public static MainFacade Instance;
    public MainFacade(UserSystem _userSystem,TableSys _tableSystem)
    {
        NAME = "MainFacade";

        eventSystem = new EventSystem();
        userSystem = _userSystem;
        tableSystem = _tableSystem;
        eventSystem.Init();
        // Each new instance replaces the static Instance. Dispose clears it.
        Instance = this;
      
    }
    public override void Dispose()
    {
        base.Dispose();
        Instance = null;
    }
}
