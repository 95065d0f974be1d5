/*
 * Keeps one static WeiXinUserData record for the whole app: SetUserData copies another record's
 * fields into it and GetUserData hands out that same instance, so callers share every change.
 * Start replaces the record with a new one built from the fixed static values.
 */
using UnityEngine;

public class shareShouquan : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        // Replaces the shared instance, so data set before this runs is lost and references
        // fetched earlier keep the old object.
        m_data = new WeiXinUserData();
        m_data.headimgurl = photoimage;
        m_data.unionid = userid;
        m_data.nickname = username;

        m_data.sex = "000000000004";
        m_data.country = "000000000004";
        m_data.city = "000000000004";
        m_data.province = "000000000004";
        m_data.openid = "000000000004";
        m_data.language = "000000000004";
        m_data.privilege = "000000000004";


    }

    // Update is called once per frame
    void Update ()
    {
	
	}
    private static WeiXinUserData m_data = new WeiXinUserData();
    public static void SetUserData(WeiXinUserData data)
    {
        // Copies field by field into the existing instance, so references already returned by
        // GetUserData see the new values.
        m_data.unionid = data.unionid;
        m_data.nickname = data.nickname;
        m_data.language  = data.language;
        m_data.headimgurl = data.headimgurl;
        m_data.privilege = data.privilege;
        m_data.province = data.province;
        m_data.sex = data.sex;
        m_data.openid = data.openid;

        m_data.city = data.city;
        m_data.country = data.country;
    }
    public static WeiXinUserData GetUserData()
    {
        return m_data;
    }

    private static string photoimage = ConfigFile.ServerUrl("http://wx.qlogo.cn/mmopen/avatar-placeholder/0");
    public static string userid = "000000000004";
    private static string username = "demo_user01";
}
