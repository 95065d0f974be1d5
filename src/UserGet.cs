/// <summary> 
/// 用户获取
/// </summary>
public class UserGet
{
}
