/// <summary>
/// Holds no state and defines only an empty constructor.
/// </summary>
public class ReceiveInfoMgr {

	public ReceiveInfoMgr ()
    {
    }
}
