/*
 * Runs the player user manager's InitSub once both conditions hold, in whichever order: three
 * grade, name or coin behaviours are registered, and Init has been called.
 */
using UnityEngine;

public class RUserMgr : UserMgr
{
    public override void Init(params object[] data)
    {
        // If Init arrives with fewer than three behaviours, it only sets m_IsInit, so the third
        // RegistBhv triggers InitSub later.
        if (Bhvs.Count >= 3 && !m_IsInit)
        {
            InitSub();
        }
        if (!m_IsInit)
        {
            m_IsInit = true;
        }
    }

    protected override void RegistBhv(string type, BaseBhv bhv)
    {
        switch (type)
        {
            case "UGradeBhv":
                Bhvs.Add(bhv);
                // Checking equality with 3 means only the third registration can trigger InitSub.
                if (Bhvs.Count == 3 && m_IsInit)
                {
                    InitSub();
                }
                break;
            case "UNameBhv":
                Bhvs.Add(bhv);
                if (Bhvs.Count == 3 && m_IsInit)
                {
                    InitSub();
                }
                break;
            case "URCoinsBhv":
                Bhvs.Add(bhv);
                if (Bhvs.Count == 3 && m_IsInit)
                {
                    InitSub();
                }
                break;
        }
    }
}
