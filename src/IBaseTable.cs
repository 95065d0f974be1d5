/*
 * Abstract base for data tables loaded from JSON text. Initional<T> splits a path into folder and
 * file name, loads the text through a LoadDirRes, and turns each array element into an IData of
 * type T. Rows are stored in items under their Name value. keys records each row's name in load
 * order, so GetObjFromIndex can reach rows by position while GetSingleObj reaches them by name.
 * GetMuticalObj returns null unless a subclass overrides it.
 */
using System.Collections;
using System.Collections.Generic;

using LitJson;

public abstract class IBaseTable : BaseTableCtrl
{
    protected LoadDirB loaddir;
    public string NAME;
    /// <summary>
    /// 根据KEY保存道具物品
    /// </summary>
    protected Hashtable items;
    /// <summary>
    /// 根据INDEX获取道具值
    /// </summary>
    protected List<object> keys;
    public IBaseTable()
    {
        NAME = "IBaseTable";
        items = new Hashtable();
        keys = new List<object>();
    }
    #region Initional
    public abstract void Initional(object data);
    #endregion
    
    protected virtual void Initional<T>(object data) where T : IData, new()
    {
        // The path must contain a '/'. For example, "Data/PropT" gives url "Data" and fileName
        // "PropT". With no slash, LastIndexOf returns -1 and Substring throws.
        string path = (string)data;
        int index = path.LastIndexOf("/");
        string url = path.Substring(0, index);
        string fileName = path.Substring(index + 1, path.Length - 1 - index);
        loaddir = new LoadDirRes(url);
        loaddir.loadRes<LoadFileRes>(fileName);
        string json = loaddir.loadsingleObj<LoadObjTxt>(fileName, fileName).ToString();
        // The JSON root is treated as an array; each element becomes one row.
        JsonData itemData = JsonMapper.ToObject(json);
        int ipc = itemData.Count;
        for (int i = 0; i < ipc; i++)
        {
            IData ik = new T();
            ik.Initional(itemData[i]);
            // The Name member is looked up case-insensitively among the row's public instance
            // members and must hold a string.
            string key = (string)ik.GetValue("Name", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase);
            // For a duplicate name only the first row is kept in items, yet the name is appended
            // to keys every time. keys can therefore hold repeats, and keys.Count can exceed
            // GetTableCount.
            if (!items.ContainsKey(key))
                items[key] = ik;
            keys.Add(key);
        }
    }
    #region Get Obj

    public virtual object[] GetMuticalObj(params object[] data)
    {
        return null;
    }
    /// <summary>
    /// 1个参数时使用
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public virtual object GetSingleObj(params object[] data)
    {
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
        string _name = (string)data;
        if (items.ContainsKey(_name))
            return items[_name];
        return null;
    }
    /// <summary>
    /// 根据INDEX返回对应表格的键值
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public object GetObjFromIndex(int _index)
    {
        // A negative or out-of-range index returns null instead of throwing.
        if (keys.Count > 0 && _index < keys.Count && _index >= 0)
            return this.items[this.keys[_index]];
        return null;
    }
    #endregion
    #region GetTableCount
    public int GetTableCount()
    {
        // Counts distinct names in items, not the entries in keys.
        return items.Count;
    }

    #endregion
    public virtual void Dispose()
    {
        // Only items is cleared. keys keeps its names, so a later GetObjFromIndex finds no row and
        // the Hashtable indexer yields null.
        items.Clear();
    }
}
