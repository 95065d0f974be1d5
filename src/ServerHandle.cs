using cn.bmob.api;
using cn.bmob.io;
using System;
using System.Text;
using UnityEngine;

/// <summary> 
/// 服务器
/// </summary>
public class ServerHandle : IServerHandle
{
    BmobMgr bmobm;
    public ServerHandle(FUserData userdata) : base(userdata)
    {
        bmobm = BmobMgr.Instance;
    }

    public override void ConnectServer()
    {
        if (bmobm != null)
        {
            // login is passed as both callbacks, so login follows whichever callback registration
            // invokes.
            bmobm.UserRegist(GameData.autoAccount, GameData.autoPassword, login, login);
        }
    }

    void login()
    {
        if (bmobm != null)
        {
            bmobm.UserLogin(GameData.autoAccount, GameData.autoPassword, LoginFailed, LoginSuccess);

        }
    }

    void LoginSuccess()
    {
        // Equal versions count as local being current, so a tie pushes local data rather than
        // pulling.
        if (EqualVersionToServer())
        {
            UptateToServe();
        }
        else
        {
            UptateToLocal();
        }
    }
    void LoginFailed()
    {
        if (bmobm != null)
        {
            //登录失败
        }
    }
    public override void UptateToLocal()
    {
        if (bmobm != null)
        {
            luserdata.EngineId = int.Parse(GameData.lasName);
            string pstr = null;
            bool isUpdate = false;
            // Each SetObjValue call gets two actions for one server field: the first copies the
            // local value up and sets isUpdate, the second copies the server value down.
            XmlTool.SetObjValue(bmobm.userData.level,
                () =>
                {
                    isUpdate = true;
                    bmobm.userData.level = luserdata.LevelAIndex;
                },
                () => luserdata.LevelAIndex =Mathf.Max(1,bmobm.userData.level.Get()));
            XmlTool.SetObjValue(bmobm.userData.grade,
                () =>
                {
                    isUpdate = true;
                    bmobm.userData.grade = luserdata.Grades;
                },
                () => luserdata.Grades = bmobm.userData.grade.Get());
            XmlTool.SetObjValue(bmobm.userData.coin,
                () =>
                {
                    isUpdate = true;
                    bmobm.userData.coin = luserdata.Coins;
                },
                () => luserdata.Coins = bmobm.userData.coin.Get());
            XmlTool.SetObjValue(bmobm.userData.exp,
                () =>
                {
                    isUpdate = true;
                    bmobm.userData.exp = (int)luserdata.EmpiricalValue;
                }, () => luserdata.EmpiricalValue = bmobm.userData.exp.Get());
            XmlTool.SetObjValue(bmobm.userData.version,
                () =>
                {
                    isUpdate = true;
                    bmobm.userData.version = luserdata.Version;
                },
                () => luserdata.Version = Mathf.Max(1, bmobm.userData.version.Get()));
            XmlTool.SetObjValue(bmobm.userData.fight,
                () =>
                {
                    isUpdate = true;
                    bmobm.userData.fight = luserdata.RemoteRaceNum;
                },
                () => luserdata.RemoteRaceNum = bmobm.userData.fight.Get());
            XmlTool.SetObjValue(bmobm.userData.win,
                () =>
                {
                    isUpdate = true;
                    bmobm.userData.win = luserdata.RemoteRaceWinNum;
                },
                () => luserdata.RemoteRaceWinNum = bmobm.userData.win.Get());
            XmlTool.SetObjValue(bmobm.userData.prop,
                () =>
                {
                    // For props the first action only sets isUpdate; the full prop string is
                    // rebuilt by UptateToServe.
                    isUpdate = true;
                },
                () =>
                {
                    pstr = bmobm.userData.prop;
                });
            // Prop text is "id_count-" pairs as written by UptateToServe: "3_2-5_1-" gives id 3
            // count 2 and id 5 count 1, and the empty piece after the last '-' is skipped because
            // it lacks two parts. A non-numeric id skips its pair, while a non-numeric count makes
            // int.Parse throw.
            if (!string.IsNullOrEmpty(pstr))
            {
                string[] tpropstr = pstr.Split('-');
                for (int i = 0; i < tpropstr.Length; i++)
                {
                    string[] epstr = tpropstr[i].Split('_');
                    if (epstr.Length != 2) continue;
                    int ti = -1;
                    bool isresult = int.TryParse(epstr[0], out ti);
                    if (!isresult) continue;
                    luserdata.UpdatePropS(ti, int.Parse(epstr[1]));
                }
            }
            // If any field was filled from local data, the whole local record is pushed so the
            // server catches up.
            if (isUpdate)
            {
                UptateToServe();
            }
        }
    }
    public override void UptateToServe()
    {
        if (bmobm != null)
        {
            bmobm.userData.division = luserdata.RankIndex;
            bmobm.userData.name = luserdata.Name;
            bmobm.userData.grade = luserdata.Grades;
            bmobm.userData.coin = luserdata.Coins;
            bmobm.userData.exp = (int)luserdata.EmpiricalValue;
            bmobm.userData.version = luserdata.Version;
            bmobm.userData.level = luserdata.LevelAIndex;
            bmobm.userData.win = luserdata.RemoteRaceWinNum;
            bmobm.userData.fight = luserdata.RemoteRaceNum;
            // Win rate as a truncated whole percent: 7 wins from 20 races gives 35, and zero races
            // gives 0 instead of dividing by zero.
            int shenglv = luserdata.RemoteRaceNum <= 0 ? 0 : (int)((float)luserdata.RemoteRaceWinNum / (float)luserdata.RemoteRaceNum * 100f);
            Debug.Log("shenglv！" + shenglv);
            bmobm.userData.winpercent = shenglv;
            StringBuilder sb = new StringBuilder();
            foreach (var p in luserdata.Propsdata)
            {
                int id = p.Key;
                // Negative prop ids are left out of the saved string.
                if (id < 0) continue;
                sb.Append(id.ToString());
                sb.Append("_");
                sb.Append(p.Value.ToString());
                sb.Append("-");
            }
            bmobm.userData.prop = sb.ToString();
            bmobm.updateData();
        }
    }
    public override bool EqualVersionToServer()
    {
        // With no BmobMgr this reports true, treating local data as current.
        return bmobm != null ? luserdata.Version >= bmobm.userData.version.Get() : true;
    }
}
