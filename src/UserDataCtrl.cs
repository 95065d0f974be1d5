/*
 * Reads the user's data from FindSisterManager's userSystem and broadcasts it through
 * MessageCenter as two messages. The first carries experience, name and grade; the second carries
 * rank name, star count, grade and total stars. Listeners pick the message they handle by name.
 */
using UnityEngine;

/// <summary>
/// 用来相应用户数据更改反映的界面ui
/// </summary>
public class UserDataCtrl : UIBase
{
    UserSystem userSystem; //获取用户的数据

    #region 分发用户的数据
    public override void m_Start()
    {
        userSystem = FindSisterManager.Instance.userSystem;
        //初始化数据显示
        UpdateUserUIShow();
        
    }

    /// <summary>
    /// 消息的中心进行不同的更新内容的分发
    /// </summary>
    public void UpdateUserUIShow()
    {
        {
            //更新等级和经验以及Uname
            UserBodyData userbodydata;
            // These are struct locals filled field by field; C# requires every field assigned
            // before the value is passed, so a new struct field must also be set here.
            userbodydata.uexp = userSystem.GetEmpirical();
            userbodydata.uname = userSystem.GetName();
            userbodydata.urgrade = userSystem.GetGrade();
            MessageCenter.MCenter.SendListMessge("Update_UIShow_User_Infor", userbodydata);
        }
        {
            //更新段位的名称和显示的段位段位的总星数和段位每一段的星数
            SegmentBodyData segmentbodydata;
            segmentbodydata.SegmentName = userSystem.GetRankName();//段位的名称
            segmentbodydata.SegmentStarNum =userSystem.GetRankStarNum();//段位星数
            segmentbodydata.SegmentGrade = userSystem.GetRankGrade();//段位显示
            segmentbodydata.SegmentAllStarNum = userSystem.SegmentAllStarNum();//该阶段总的星
            MessageCenter.MCenter.SendListMessge("Update_UIShow_User_Segment", segmentbodydata);
        }
    } 
    #endregion
}
