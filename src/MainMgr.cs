using UnityEngine;
using System.Collections;
using LitJson;

public class MainMgr : BaseMgr
{
    protected BaseMgr usermgr { get; set; }
    protected BaseMgr levelmgr { get; set; }
    UserHandle uhandle;


    IEnumerator Start()
    {
        GameMgr.Instacne.Init(delegate
        {
            uhandle = new UserHandle(GameMgr.Instacne.userhandle);
            uhandle.Init(null);
            GameMgr.Instacne.RegistorChild(uhandle);
            GameMgr.Instacne.RegistorChild(this);
            this.RegistorParent(GameMgr.Instacne);
            uhandle.RegistorParent(GameMgr.Instacne);
            CallBehavoirMethod(5001, null);
            this.Init();
        });
        yield return new WaitForSeconds(1);
    }

    protected override void RegistBhv(string type, BaseBhv bhv)
    {
        switch (type)
        {
            case "LevelMgr":
                levelmgr = (BaseMgr)bhv;
                break;
            case "UserMgr":
                usermgr = (BaseMgr)bhv;
                break;
        }
    }

    protected override void InitSub(params object[] data)
    {
        usermgr.Init(data);
        levelmgr.Init(data);
    }



    private void OnDestroy()
    {
        this.ParentNode.DelChild(this);
        this.ParentNode.DelChild(uhandle);
    }
}
