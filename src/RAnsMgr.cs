/*
 * Manager variant that maps the R-prefixed behavior keys onto the base properties and adds an
 * RTied key.
 */
using UnityEngine;
using System.Collections.Generic;
public class RAnsMgr : AnsMgr
{
    protected override void RegistBhv(string type, BaseBhv bhv)
    {
        switch (type)
        {
            case "AddBhv":
                AddBhv = bhv;
                break;
            case "RAnStBhv":
                StartBhv = bhv;
                break;
            case "RFailedBhv":
                FailedBhv = bhv;
                break;
            case "UpTimerBhv":
                UpTime = bhv;
                break;
            case "RWinBhv":
                WinBhv = bhv;
                break;
            case "BarbetteBhv":
                AnsInfo = bhv;
                break;
            case "TouchMgr":
                AnsTouch = bhv;
                break;
            // The RTied behavior is not stored in any property; it is initialized with no
            // arguments as soon as it registers.
            case "RTied":
                bhv.Init();
                break;
        }
    }
    static Dictionary<string, int> acs;
}
