/*
 * Same flow as the NGUI panel, but with UGUI Text and Slider components; here the grade is shown
 * without zero padding.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfoUGUIManager : UserInfoNGUIManager
{


    protected override void ShowNameInfo(object data)
    {
        userName.GetComponent<Text>().text = data.ToString();
    }
    protected override void ShowCoinsInfo(object data)
    {
        coins.GetComponent<Text>().text = data.ToString();
    }

    protected override void ShowGradeInfo(object data)
    {
        grade.GetComponent<Text>().text = data.ToString();
    }
    protected override void ShoweEmpiricalInfo(object data)
    {
        empirical.GetComponent<Slider>().value = GSM.GetEmpirical();
    }
}
