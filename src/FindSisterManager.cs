/*
 * Lazily created singleton that owns the table and user systems. Once the tables finish loading,
 * InitSub builds the prop factory and the user system and passes the caller's callback on to user
 * initialisation.
 */
using UnityEngine;
using UnityEngine.Events;

public class FindSisterManager : BaseHandle {

    private static FindSisterManager _instance;

    public UserSystem userSystem { get; private set; }

    public TableSys tableSystem { get; private set; }

    public bool IsInGame = false;

    public bool ArOrJieNeng = true;

    //默认是-1，那么程序读取下一关的；
    //非-1,则载入的时候，将变为0
    //返回的时候，将恢复v-1;
    public int levelindex = -1;


	public static FindSisterManager Instance
	{
		get {
			if (_instance == null)
			{
				new FindSisterManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Only the first instance is kept as _instance. -1 is Unity's platform-default frame rate.
	/// </summary>
	private FindSisterManager()
	{
		if (_instance == null)
		{
			_instance = this;
		}

        Application.targetFrameRate = -1;
	}

	/// <summary>
	/// Rebuilds both systems when either is missing.
	/// </summary>
	protected override void InitSub(UnityAction Callback = null)
	{
        if (tableSystem == null || userSystem == null)
        {
            tableSystem = new TableSys();

            tableSystem.Init(() =>
            {
                PropFactory _modelbaseFactory = new PropFactory(tableSystem.GetTable("PropT"));

                userSystem = new UserSystem(tableSystem);

                userSystem.Init(Callback);
            });
        }
    }

	/// <summary>
	/// Both references are cleared, so a later InitSub builds fresh systems.
	/// </summary>
	public override void Dispose()
	{
        if (userSystem != null)
            userSystem.Dispose();
        if (tableSystem != null)
            tableSystem.Dispose();
		userSystem = null;
		tableSystem = null;
	}

   

}
