/// <summary>
/// Holds one private IUserHandle field that this class never reads or assigns.
/// </summary>
public class MainGameFacade
{
    private IUserHandle UHandle;
}
