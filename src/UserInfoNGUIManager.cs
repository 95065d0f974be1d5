/*
 * NGUI user-info panel. Init must supply the facade before m_Start runs. m_Start registers the
 * four display handlers as facade events, then fills each field once from the facade's current
 * values.
 */
using UnityEngine;

public class UserInfoNGUIManager : UIBase {

    public GameObject userName;
    public GameObject coins;
    public GameObject grade;
    public GameObject empirical;

    protected Facade GSM;

    public void Init(Facade _GSM)
    {
        GSM = _GSM;
    }

    public override void m_Start()
    {
        if (GSM == null)
        {
            Debug.LogError("Facade是空的，请运行Init(Facade _GSM)来赋值！");
            return;
        }

        GSM.registerEvent("ShowNameInfo", ShowNameInfo);
        GSM.registerEvent("ShowCoinsInfo", ShowCoinsInfo);
        GSM.registerEvent("ShowEmpiriticalInfo", ShoweEmpiricalInfo);
        GSM.registerEvent("ShoWGradeInfo", ShowGradeInfo);

        ShowNameInfo(GSM.GetName());
        ShoweEmpiricalInfo(GSM.GetEmpirical());
        ShowGradeInfo(GSM.GetGrade());
        ShowCoinsInfo(GSM.GetCoins());

    }

    protected virtual void ShowNameInfo (object data)
    {
        userName.GetComponent<UILabel>().text = data.ToString();
    }
    protected virtual void ShowCoinsInfo (object data)
    {
        coins.GetComponent<UILabel>().text = data.ToString() ;
    }

    protected virtual void ShowGradeInfo (object data)
    {
        int num = (int)data;
        string numstr = num.ToString();
        // Pads single-digit grades: 7 shows as "07", while 12 stays "12".
        if (num / 10 == 0) {
            numstr ="0" + num.ToString();
        }

        grade.GetComponent<UILabel>().text = numstr;
    }
    protected virtual void ShoweEmpiricalInfo (object data)
    {
        // Ignores the event argument and reads the value from the facade instead.
        empirical.GetComponent<UISlider>().value = GSM.GetEmpirical();
    }

	public override string NAME(){
		return "UserInfoUIManager";
	}
}
