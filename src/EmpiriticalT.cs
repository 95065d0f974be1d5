/// <summary>
/// 经验值表
/// </summary>
public class EmpiriticalT : LevelT
{
    public EmpiriticalT()
    {
        NAME = "EmpiriticalT";
    }
    public override void Initional(object data)
    {
        this.Initional<XmlEmpData>(data);
        // Sorts the key list ascending by the Grade of the item each key maps to, so position
        // lookups follow grade order. Each item must be an EmpData or the cast throws. List.Sort
        // is unstable, so keys with equal grades may end up in any order.
        keys.Sort(new System.Comparison<object>(
          delegate (object x, object y)
          {
              return ((EmpData)items[x]).Grade.CompareTo(((EmpData)items[y]).Grade);
          }
        ));
    }
    /// <summary>
    /// 1个参数时使用
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public override object GetSingleObj(params object[] data)
    {
        // Only a single-argument call is looked up; any other argument count returns null.
        if (data.Length == 1)
            return GetSingleObj1(data[0]);
        return null;
    }
    /// <summary>
    /// 1个参数时使用
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private object GetSingleObj1(object data)
    {
        // The argument must be a string or the cast throws; a name that is not in the table gives
        // null.
        string _name = (string)data;
        if (items.ContainsKey(_name))
            return items[_name];
        return null;
    }
}
