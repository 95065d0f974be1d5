/*
 * Experience-per-grade record read from a JSON object. The grade number, coin reward, prop count
 * and total experience are parsed as numbers, so a non-numeric value throws.
 */
using UnityEngine;
using System.Collections;
using LitJson;
//经验结构
public class EmpData : IData
{
    public int Grade { set; get; }
    public int RewardCoins { set; get; }
    public double UpNeedEmpirical { set; get; }
    public double AllEmpirical { set; get; }
    public int RewardPropsNum { set; get; }
    public ArrayList RewardProps { set; get; }
    public string Name { set; get; }

    public override void Initional(object data)
    {
        NAME = "EmpData";
        JsonData jdata = (JsonData)data;
        Grade = int.Parse((jdata["等级"]).ToString());
        RewardCoins = int.Parse(jdata["升级奖励金币"].ToString());
        RewardPropsNum = int.Parse(jdata["升级奖励道具数量"].ToString());
        AllEmpirical = double.Parse(jdata["达成总经验"].ToString());
        // The grade as text becomes the key, so one record per grade is kept.
        Name = Grade.ToString();
        // Starts empty; nothing in this method fills it.
        RewardProps = new ArrayList();
    }
}
