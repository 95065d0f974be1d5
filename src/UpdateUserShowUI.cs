/*
 * Registers itself with MessageCenter's broadcast list in Awake and unregisters in OnDestroy. On
 * "Update_UIShow_User_Infor" with non-null data, it writes the user's name and grade to two
 * labels.
 */
using UnityEngine;






public class UpdateUserShowUI : MonoBehaviour, IBaseMHandle
{
    #region 用户信息显示

    //战斗刷新界面
    [SerializeField]
    protected UILabel UserNameLable; //名称
    [SerializeField]
    protected UILabel UserGradeUILabel;//等级
    #endregion



    protected virtual void Awake()
    {
        //监听Ui消息
        MessageCenter.MCenter.RegListMessage(this);

    }

    protected virtual void OnDestroy()
    {
        MessageCenter.MCenter.DelListMessge(this);
    }

    protected virtual void UpdateUserInforUI(UserBodyData userBody)
    {
        UserNameLable.text = userBody.uname;
        UserGradeUILabel.text = userBody.urgrade.ToString();
    }



    /// <summary>
    /// This method is not virtual, so subclasses change the display only by overriding
    /// UpdateUserInforUI.
    /// </summary>
    public void GetMessage(string messgaeName, object data)
    {
        if (messgaeName == "Update_UIShow_User_Infor" && data != null)
        {

            UpdateUserInforUI((UserBodyData)data);
        }
    }
}
