/// <summary>
/// 微信授权后拿到的用户信息
/// </summary>
public class WeiXinUserData
{
    /// <summary>
    /// These are public instance fields, the kind Json.ToObject fills by matching key names without
    /// regard to case.
    /// </summary>
    public string openid;
    public string unionid;
    public string nickname;
    public string headimgurl;
    public string sex;
    public string country;
    public string province;
    public string city;
    public string language;
    public string privilege;
}
