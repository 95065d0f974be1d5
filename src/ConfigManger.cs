using UnityEngine;

public abstract class AnsFactory
{
    public abstract void SetQuestion();
    public abstract void SetQuestionIcon();
}
public class AnsConfig 
{
    public AnsConfig() 
    {
        EmpPercent = 1;
        Speed = 1;
        Empirvalue = 3;
        CoinsPercent = 1;
        AICoinsPercent = 1;
		RewardCoins = 5;
        ContinuCoins=100;
        Empiritical = 5;
        ansConfig = this;
    }
    /// <summary>
    /// 记录游戏速度
    /// </summary>
    public float Speed;
    /// <summary>
    /// 增加经验的倍数
    /// </summary>
    public float EmpPercent;
	/// <summary>
	/// 基础的经验。
	/// </summary>
	public int Empirvalue;
    /// <summary>
    /// 基础的经验爆击值。
    /// </summary>
    public int Empiritical;
	/// <summary>
	/// 增加金币的倍数
	/// </summary>
	public float CoinsPercent;
    /// <summary>
    /// 增加AI玩家金币的倍数
    /// </summary>
    public float AICoinsPercent;
	/// <summary>
	/// 基础的金币奖励
	/// </summary>
	public int RewardCoins;
    /// <summary>
    /// 续关所需金币数量。
    /// </summary>
    public int ContinuCoins;
    public int QuesAnsValue;

    public static AnsConfig ansConfig;
}
