/*
 * Starts the AR scene. Start puts the global GameMgr into non-remote mode, and once GameMgr.Init
 * calls back it links a new UserHandle into the manager tree and calls Init. InitSub creates the
 * shared ARGameState, the answer system, the facade and a local requester. It then chains the five
 * child managers through InitCallBack so they start one after another: user, prop, effect, answer,
 * cube, and finally the first question request. RegistBhv fills those manager fields from their
 * type strings, and InitSub needs all five to be set.
 */
using UnityEngine;

public class ARMgr : BaseMgr
{
    private AnsSysHandle ansSys;// 控制 答题系统

	// ar场景只注册去除monoBehaviour的类
    private ARFacade facade; // 注册门面类
    private ARGameState ARState; // 道具状态

	private BaseMgr cubeMgr;
	private BaseMgr userMgr;
	private BaseMgr ansMgr;
	private BaseMgr propMgr;
	private BaseMgr eFFMgr;
    void Start()
    {
        GameMgr.Instacne.IsRemote = false;
        GameMgr.Instacne.Init(() =>
        {
			// 初始化玩家
			UserHandle user = new UserHandle(GameMgr.Instacne.userhandle);
			user.Init();
			// The user handle is linked as this manager's child, this manager as GameMgr's child,
			// and parents are set in both directions before UserMgrUpdate_User is sent and Init
			// runs.
			RegistorChild(user) ;
            GameMgr.Instacne.RegistorChild(this );
            RegistorParent(GameMgr.Instacne);
			user.RegistorParent(this);
			CallBehavoirMethod((short)ProtocolID.UserMgrUpdate_User);
			Init();
        });
    }

	protected override void InitSub(params object[] data)
    {
        ARState = new ARGameState();  // 道具状态
        FasheICON fasheIcon = new GameObject("FasheICON").AddComponent<FasheICON>(); // 发射按钮模型
        fasheIcon.transform.parent = transform;
		ansSys = new AnsSysHandle(new AnsSys(GameMgr.Instacne.tableSys,fasheIcon),ARState); // Ar场景的答题系统
        facade = new ARFacade(ARState); // 创建门面 --管理Ar场景元素 gamestate等
        LocalRequireMgr require = new LocalRequireMgr(ansSys); // 单机的请求者：出题、答对、下一题、结束
        require.RegistorParent(this);
        RegistorChild(require);
		// Every InitCallBack is assigned before userMgr.Init on the last line starts the chain.
		// Each manager's completion starts the next one, so the order is user, prop, effect,
		// answer, cube, then RequireQDs.
		userMgr.InitCallBack=()=>
		{
			propMgr.Init(GameMgr.Instacne.tableSys,ARState);
		};
		eFFMgr.InitCallBack=()=>
		{
			ansMgr.Init(facade,ARState,ansSys);
		};
		ansMgr.InitCallBack=()=>
		{
			cubeMgr.Init(facade,ARState,ansSys,require);
		};
		cubeMgr.InitCallBack = () => require.RequireQDs();
		propMgr.InitCallBack=()=>
		{
			eFFMgr.Init(GameMgr.Instacne.tableSys,ARState,ansSys);
		};
		userMgr.Init(GameMgr.Instacne.tableSys,ARState);
        // The loading screen is closed right after the chain is started.
        LoadingManager.Instance.CloseLoadSence();
    }

	protected override void RegistBhv(string type, BaseBhv bhv)
    {
        // The strings must match exactly, and unknown types are ignored. Each matching bhv is cast
        // to BaseMgr, which throws if it is not one.
        switch (type)
        {
            case "CubeMgr":
                cubeMgr = (BaseMgr)bhv;
                break;
            case "PropMgr":
                propMgr = (BaseMgr)bhv;
                break;
            case "UserMgr":
                userMgr = (BaseMgr)bhv;
                break;
            case "AnsMgr":
                ansMgr = (BaseMgr)bhv;
                break;
            case "EFFMgr":
                eFFMgr = (BaseMgr)bhv;
                break;
        }
    }

    void OnDestroy()
    {
        // Destroying this scene object disposes the global GameMgr, passing null.
        GameMgr.Instacne.Dispose(null);
    }
}
