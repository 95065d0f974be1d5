/*
 * IPropFactory reads SerialNum and Name from one table record and builds the matching concrete
 * prop, passing that record to InitBase. PropFactory fills a static dictionary from table rows
 * 0–3, keyed by each record's SerialNum. Its static methods look props up by index or by name. A
 * PropFactory must be constructed before any static method is used.
 */
using System.Collections.Generic;
using UnityEngine;


public class IPropFactory
{
    public int PIndex { get; private set; }
    public string PName { get; private set; }
    private IData data;
    public IPropFactory(object _data)
    {
        data = (IData)_data;

        // The record must expose these members with int and string values, or the casts throw.
        PIndex =(int) data.GetValue("SerialNum", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
        PName=(string) data.GetValue("Name", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
    }

    /// <summary>
    /// 工厂方法
    /// </summary>
    public IProp CreateProp()
    {
       
        IProp prop = null;
        // Only serials 1–4 map to a prop type. Any other serial returns null.
        switch (PIndex)
        {
            case 1:
                prop = createProp<PropAddTimer>();
                break;
            case 2:
                prop = createProp<PropFiveCoins>();
                break;
            case 3:
                prop = createProp<PropAutoAns>();
                break;
            case 4:
                prop = createProp<PropdoubleCoins>();
                break;
        }

        return prop;
    }
    private IProp createProp<T>() where T : IProp, new()
    {
        IProp prop = null;
        prop = new T();
        // Each new prop takes its name, value and flags from the same record this factory holds.
        prop.InitBase(data);
        return prop;
    }
}
public class PropFactory {

    private static Dictionary<int, IPropFactory> propFactory;
    private ITableHandle table;

    public PropFactory(ITableHandle _table)
    {
        table = _table;
        InitPropFactory();
    }


    private void InitPropFactory()
    {
         // The map is static and rebuilt here, so a new PropFactory replaces it for every static
         // caller.
         propFactory = new Dictionary<int, IPropFactory>();
        for (int i = 1; i <= 4; i++)
        {
            // The check uses i, but the entry is stored under the record's SerialNum. Two rows
            // with equal serials make Add throw.
            if (!propFactory.ContainsKey(i))
            {
                object objdata = table.GetObjFromIndex(i - 1);
                IPropFactory prop = new IPropFactory(objdata);
                if (prop != null)
                {
                    propFactory.Add(prop.PIndex, prop);
                }
            }
        }
    }
    public static int GetPropCount()
    {
      return propFactory.Count;
    }
    public static string GetPropName(int _index)
    {
        string str = string.Empty;
        if (propFactory.ContainsKey(_index))
        {
            str = propFactory[_index].PName;
        }
        return str;
    }
    public static int GetPropIndex(string _name)
    {
        int index = -1;
        List<int> _props = new List<int>(propFactory.Keys);
        for (int i = 0; i < _props.Count; i++)
        {
            if (propFactory[_props[i]].PName == _name)
            {
                // There is no break, so the last factory with a matching name decides the index.
                index = propFactory[_props[i]].PIndex;
            }
        }
        return index;
    }

    public static IProp CreateProp(int _index)
    {
        IProp prop = null;
        if (propFactory.ContainsKey(_index))
        {
            prop = propFactory[_index].CreateProp();
        }
        return prop;
    }
    public static IProp CreateProp(string _name)
    {
        IProp prop=null;
        foreach (var item in propFactory.Values)
        {
            if (item.PName == _name)
            {
                // Every factory with a matching name builds a prop, and only the last one is
                // returned.
                prop= item.CreateProp();
            }
        }
        return prop;

    }
}
