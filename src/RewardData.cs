/// <summary>
/// 本次闯关的奖励数据
/// </summary>
public class RewardData : IData
{
    /// <summary>
    /// Counters for one run; the answer system fills them in as questions are answered.
    /// </summary>
    private int _qdcount, _Timer, _AllTimer;
    private StarState _Star;
    public IData qd;
    private double _EmpiricalValue;
    public RewardData()
    {
        // Qdcount and AllTimer keep their default of 0, and Star stays none until a win sets it.
        Timer = 0;
        EmpiricalValue = 0;
        Star = StarState.none;
    }
    /// <summary>
    /// 本次做了多少题
    /// </summary>
    public int Qdcount
    {
        get
        {
            return _qdcount;
        }
        set
        {
            _qdcount = value;
        }
    }
	/// <summary>
	/// Sum of the seconds left on the clock each time a question is finished.
	/// </summary>
	public int Timer
	{
		get
		{
			return _Timer; 
		}
        set
        {
			_Timer = value;
        }
	}
    public int AllTimer
    {
        get
        {
            return _AllTimer;
        }
        set
        {
            _AllTimer = value;
        }
    }
    /// <summary>
    /// 本次奖杯
    /// </summary>
    public StarState Star
    {
        get
        {
            return _Star;
        }
        set
        {
            _Star = value;
        }
    }
    /// <summary>
    /// 经验值
    /// </summary>
    public double EmpiricalValue
    {
        get
        {
            return _EmpiricalValue;
        }
        set
        {
            _EmpiricalValue = value;
        }
    }
    /// <summary>
    /// Resets Timer, experience, Star and qd, but leaves Qdcount and AllTimer as they were.
    /// </summary>
    public void Dispose()
    {
        Timer = 0;
        EmpiricalValue = 0;
        Star = StarState.none;
        qd = null;
    }
}
