/// <summary>
/// 答题状态
/// </summary>
public class GameState
{
 
    //答题状态
    private AnsState ansState;
    public GameState()
	{
        ansState = AnsState.None;
	}

    /// <summary>
    /// 设置答题状态
    /// </summary>
    /// <param name="_ansState"></param>
    public void SetState(AnsState _ansState)
	{
        ansState = _ansState;
	}

    /// <summary>
    /// 获取答题状态
    /// </summary>
    /// <returns></returns>
    public AnsState GetState()
	{
        return ansState;
	}

    
}
