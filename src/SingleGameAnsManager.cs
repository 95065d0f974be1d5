using LitJson;

/// <summary>
/// 单机比赛小管理器
/// </summary>
public class SingleGameAnsManager
{
	public SingleGameAnsManager()
	{
		
	}
}
