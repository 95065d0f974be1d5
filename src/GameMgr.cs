/*
 * Lazily created singleton that reuses FindSisterManager's table system, registers it as a child,
 * creates a private user handle on Init, and loads scenes behind the loading UI.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameMgr : NotUIBehavior, IHandle
{
    private static GameMgr _Instacne;

    /// <summary>
    /// 数据接口
    /// </summary>
    private TableSys _tableSys;

    /// <summary>
    /// 用户数据
    /// </summary>
    private IUserHandle _userhandle;

    public int selectlevel;

    public bool IsRemote = true;

    /// <summary>
    /// The table system is read once here, so FindSisterManager must already have created it, and a
    /// later replacement is not picked up.
    /// </summary>
    private GameMgr()
    {
        _Instacne = this;
        _tableSys = FindSisterManager.Instance.tableSystem;
        RegistorChild(_tableSys);
    }

    public static GameMgr Instacne
    {
        get
        {
            if (_Instacne == null)
            {
                new GameMgr();
            }
            return _Instacne;
        }
    }

    public TableSys tableSys
    {
        get {
            return _tableSys;
        }
    }

    public IUserHandle userhandle
    {
        get
        {
            return _userhandle;
        }
    }

    #region IGameMgr implementation

    public void Init(UnityAction call = null)
    {
        _userhandle = new UserPrivateHandle(_tableSys);
        ((IHandle)_userhandle).Init(call);
    }

    /// <summary>
    /// Clearing _Instacne makes the next Instacne access build a new GameMgr with the current
    /// tables. The callback is never invoked.
    /// </summary>
    public void Dispose(UnityAction call = null)
    {
        _userhandle = null;
        _Instacne = null;
    }

    public void Update()
    {
        
    }
    #endregion

    #region IBehavior implementation

protected override void InitID(){}
protected override void CallMethod(short id ,BehaviorState BS,params object[] data ){}

    #endregion


    #region 加载场景

    /// <summary>
    /// Starts the background music and shows the loading UI before the scene load begins.
    /// </summary>
    public void LoadScene(string _name)
    {
       GlobalUIManager.Instance.PlayBgMusic();
       
       Loading.Instance.dispatchLoadingUI(true);
        SceneManager.LoadScene(_name);
    }

    public void LoadLastScene()
    {
        GlobalUIManager.Instance.PlayBgMusic();
        
        Loading.Instance.dispatchLoadingUI(true);
        SceneManager.LoadLastScene();
    }
    #endregion
}
