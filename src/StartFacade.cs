using UnityEngine;
 

/// <summary>
/// The facade for the start scene. It sets its name and a new event system, and claims the static
/// Instance.
/// </summary>
public class StartFacade : Facade{

    public static StartFacade Instance;
    public StartFacade()
    {
        NAME = "StartFacade";
        eventSystem = new EventSystem();
        Instance = this;
    }
    /// <summary>
    /// This overload also attaches the user system. Neither overload calls eventSystem.Init.
    /// </summary>
    public StartFacade(UserSystem _userSystem)
    {
        NAME = "StartFacade";
        eventSystem = new EventSystem();
        userSystem = _userSystem;
        Instance = this;
    }
	
}
