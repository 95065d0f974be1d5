/*
 * Icon-position table that groups its rows instead of keeping one row per name. Each row's
 * ansGroupsName and GroupIndex form a key of the form name_index, and all rows with that key go
 * into one synchronized ArrayList. GetMuticalObj takes a three-character prefix and returns every
 * group whose key begins with it.
 */
using System.Collections;
using System.Collections.Generic;

using LitJson;

public class IconPosT : IBaseTable
{
    public IconPosT()
    {
        NAME = "IconPosT";
    }
    #region Initional

    public override void Initional(object data)
    {
        this.Initional<IconPosData>(data);
    }
    protected override void Initional<T>(object data)
    {
        string path = (string)data;
        int index = path.LastIndexOf("/");
        string url = path.Substring(0, index);
        string fileName = path.Substring(index + 1, path.Length - 1 - index);

        loaddir = new LoadDirRes(url);
        loaddir.loadRes<LoadFileRes>(fileName);
        string json = loaddir.loadsingleObj<LoadObjTxt>(fileName, fileName).ToString();
        JsonData itemData = JsonMapper.ToObject(json);
        int ipc = itemData.Count;
        for (int i = 0; i < ipc; i++)
        {
            IData ik = new T();
            ik.Initional(itemData[i]);
            // Example: ansGroupsName "abc" with GroupIndex 2 gives the key "abc_2". GroupIndex
            // must be a boxed int or the cast throws.
            string key = (string)ik.GetValue("ansGroupsName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase) + "_" + (int)ik.GetValue("GroupIndex", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase);
            if (!items.ContainsKey(key))
                items.Add(key, ArrayList.Synchronized(new ArrayList()));
            ArrayList mInfo = (ArrayList)items[key];
            // Contains compares with Equals, so a row equal to one already in the group is not
            // added twice. The group key is still appended to keys once per row, so one key can
            // appear in keys many times.
            if (!mInfo.Contains(ik))
                mInfo.Add(ik);
            keys.Add(key);
        }
    }
    #endregion
    #region Get Obj

    public override object[] GetMuticalObj(params object[] data)
    {
        if (data.Length == 1)
            return GetMuticalObj1(data[0]);
        return null;
    }
    private object[] GetMuticalObj1(object data)
    {
        string _name = (string)data;
        List<ArrayList> tlist = new List<ArrayList>();
        foreach (string _keys in items.Keys)
        {
            // Compares exactly the first three characters of each key, so only a three-character
            // _name can match. Hashtable enumeration has no defined order, so the groups come back
            // in no particular order.
            string a = _keys.Substring(0, 3);
            if (_name == a)
            {
                ArrayList _iii = (ArrayList)items[_keys];
                tlist.Add(_iii);
            }
        }
        return tlist.ToArray();
    }
    #endregion
}
