/*
 * Sets up the remote answer game. Once GameMgr finishes its own init, Start links a new UserHandle
 * and this manager into GameMgr's parent and child tree and runs Init. InitSub creates the answer
 * system, the facade and the remote receive and require managers, then starts sub-manager
 * initialisation through a chain of InitCallBack delegates. Sub-managers arrive through RegistBhv
 * keyed by type name. OnDestroy detaches this node and disposes the shared singletons.
 */
using UnityEngine;

public class RARMgr : BaseMgr
{

    public GameObject pi;//等待计时器

    public static RARMgr ARM;

    //问题系统
    private AnsSysHandle ansSys;

    private ARFacade facade;//AR问题系统人力资源部

    private ARGameState ARState;//AR问题系统状态

    //方块管理器
    private BaseMgr cubeMgr;

    private BaseMgr RPuserMgr;

    private BaseMgr REuserMgr;

    //答题界面管理器
    private BaseMgr ansMgr;

    //道具管理
    private BaseMgr propMgr;

    private BaseMgr eFFMgr;


    // Use this for initialization
    void Start()
    {

        GameMgr.Instacne.Init(() =>
        {

            UserHandle eh = new UserHandle(GameMgr.Instacne.userhandle);
            eh.Init(null);
            this.RegistorChild(eh);
            GameMgr.Instacne.RegistorChild(this);
            this.RegistorParent(GameMgr.Instacne);
            eh.RegistorParent(this);

            Init();

            return;
        });

        // ARM gives other behaviours static access to this manager, such as its waiting timer pi.
        ARM = this;
    }

    protected override void InitSub(params object[] data)
    {
        ARState = new ARGameState();

        //技能图标
        FasheICON ficon = new GameObject("FasheICON").AddComponent<FasheICON>();
        ficon.transform.parent = transform;

        //远程问题系统构建
        this.ansSys = new AnsSysHandle(new AnsSys(GameMgr.Instacne.tableSys,ficon), ARState);
        this.ansSys.RegistorParent(this);
        RegistorChild(this.ansSys);

        //AR问题系统人力资源部构建
        this.facade = new ARFacade(ARState);

        //远程信息接收者
        RemoteRecieveMgr rrm = new RemoteRecieveMgr(ansSys);
        rrm.RegistorParent(this);
        RegistorChild(rrm);

        //信息接收服务
        ServiceManager rs = new ServiceManager(rrm);

        //远程信息请求者
        Behavior rrmb = new RemoteRequireMgr(ansSys);
        rrmb.RegistorParent(this);
        RegistorChild(rrmb);


        // The callbacks fix the order RPuserMgr, REuserMgr, propMgr, eFFMgr, ansMgr, cubeMgr, each
        // starting only when the previous one invokes its InitCallBack. All six fields are
        // dereferenced, so every manager must be registered before InitSub runs.
        RPuserMgr.InitCallBack = () =>
        {
            REuserMgr.Init(GameMgr.Instacne.tableSys, ARState);
        };

        eFFMgr.InitCallBack = () =>
        {
            ansMgr.Init(facade, ARState,ansSys);
        };

        ansMgr.InitCallBack = () =>
        {
            cubeMgr.Init(facade, ARState,ansSys);
        };

        propMgr.InitCallBack = () =>
        {
            eFFMgr.Init(GameMgr.Instacne.tableSys, ARState,ansSys);
        };

        REuserMgr.InitCallBack = () =>
        {
            propMgr.Init(GameMgr.Instacne.tableSys, ARState);
        };

        RPuserMgr.Init(GameMgr.Instacne.tableSys, ARState);

        // Runs as soon as RPuserMgr.Init returns, whether or not a manager further down the chain
        // has deferred its init.
        LoadingManager.Instance.CloseLoadSence();
    }

    protected override void RegistBhv(string type, BaseBhv bhv)
    {
        // Unknown names are ignored and a repeated name replaces the earlier manager.
        switch (type)
        {
            case "CubeMgr":
                cubeMgr = (BaseMgr)bhv;
                break;
            case "PropMgr":
                propMgr = (BaseMgr)bhv;
                break;
            case "RUserMgr":
                RPuserMgr = (BaseMgr)bhv;
                break;
            case "RAnsMgr":
                ansMgr = (BaseMgr)bhv;
                break;
            case "EFFMgr":
                eFFMgr = (BaseMgr)bhv;
                break;
            case "REnemyMgr":
                REuserMgr = (BaseMgr)bhv;
                break;
        }
    }

    void OnDestroy() 
    {
        // ParentNode must still be set here; it is removed from and then cleared before the
        // singletons are disposed.
        ParentNode.DelChild(this);
        ParentNode = null;
        RemoteRequireMgr.Instance.Dispose();
        ServiceManager.Instance.Dispose();
        ARFacade.Instance.Dispose();
        GameMgr.Instacne.Dispose(null);
        ARM = null;
    }
}
