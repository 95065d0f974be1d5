/*
 * Collects four user display behaviors and fires InitCallBack once all four are registered and
 * Init has run, in either order. UpdateInfo refreshes each collected behavior, and it runs when
 * the tree routes ProtocolID.UserMgrUpdate_User here.
 */
using System.Collections.Generic;

public class UserMgr : BaseMgr
{
    protected bool m_IsInit;
    protected List<BaseBhv> Bhvs = new List<BaseBhv>();
    public  override void Init(params object[] data)
    {
        // Calling Init before the fourth registration only sets m_IsInit; RegistBhv then fires the
        // callback when the count reaches exactly 4.
        if (Bhvs.Count >= 4 && !m_IsInit)
            InitSub();
        if (!m_IsInit)
            m_IsInit = true;
    }

    protected  override void InitSub(params object[] data)
    {
        if (InitCallBack != null)
            InitCallBack();
    }

    public override void UpdateInfo(params object[] data)
    {
        for (int i = 0; i < Bhvs.Count; i++)
        {
            Bhvs[i].UpdateInfo();
        }
    }
    protected override void RegistBhv(string type, BaseBhv bhv)
    {
        switch(type)
        {
            case "UGradeBhv":
            case "UCoinsBhv":
            case "UNameBhv":
            case "EXPBhv":
                Bhvs.Add(bhv);
                if (Bhvs.Count == 4 && m_IsInit)
                    InitSub();
                break;
        }
    }
    protected  override void InitID()
    {
        IDs.Add((int)ProtocolID.UserMgrUpdate_User);
    }
    protected  override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        if (id == (int)ProtocolID.UserMgrUpdate_User)
            this.UpdateInfo();
    }
}
