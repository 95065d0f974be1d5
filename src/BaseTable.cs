/*
 * Loads rows from one or more enumerable sources into typed records and keeps three views of them.
 * Init asks the subclass's LoadRes for the sources. LoadTable turns each item into a new T, stores
 * it by Name in items, appends it to keys, and files it under each non-null public property value
 * in AllITems. After every row is in, the subclass's KeySort orders keys, which fixes what the
 * index-based getters return; the query methods only read these collections.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine;

/// <summary> 
/// 数据表格处理
/// </summary>
public abstract class BaseTable<T> : IHandle, ITableHandle, IGetTableITemFromKey, IGetTableITemFromIndex, IGetTableITemFromAttr, IGetTableITemCount where T : IData, new()
{
    /// <summary> 数据表格文件目录 </summary>
    protected string path;
    /// <summary> 数据表格目录表格 </summary>
    protected LoadDirB loaddir;
    /// <summary> 数据表格缓存 </summary>
    protected Dictionary<string, object> items;
    /// <summary> 数据表格文件目录 </summary>
    protected List<object> keys;
    /// <summary> 所有数据 </summary>
    protected Dictionary<string, Hashtable> AllITems;
    public BaseTable(string url)
    {
        items = new Dictionary<string, object>();
        keys = new List<object>();
        AllITems = new Dictionary<string, Hashtable>();
        path = url;
    }
    /// <summary>
    /// Hook called once per row after the row has parsed itself. It receives the whole source
    /// enumerable, not the row, so subclasses can copy source-level values onto each row; the
    /// default does nothing.
    /// </summary>
    protected virtual void InitOptionTable(object data, T t)
    {
    }
    protected void LoadTable(IEnumerable data)
    {
        foreach (var i in data)
        {
            var t = new T();
            t.Initional(i);
            // Runs before the Name lookup and the property indexing, so fields a subclass sets
            // here are also filed in AllITems.
            InitOptionTable(data, t);
            
            // Every row needs a non-null Name string, because a null key makes the Dictionary
            // lookup below throw.
            string key = (string)t.GetValue("Name", BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
            // On a duplicate Name the first row stays in items while keys still gets every row, so
            // keys can hold more entries than items.
            if (!items.ContainsKey(key))
                items[key] = t;
            
            keys.Add(t);

            Initional(t);
        }
    }
    /// <summary> 分类 </summary>
    protected void Initional(T data)
    {
        // Files the row under each non-null public property value: two rows whose Grade is 2 both
        // land in AllITems["Grade"][2], in load order. Only properties are read, not fields.
        BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase;
        Type tt = data.GetType();
        var ps = tt.GetProperties(bf);
        for (int i = 0; i < ps.Length; i++)
        {
            var tpi = ps[i];
            if (tpi == null)
                continue;
            string Attrs = tpi.Name;
            if (string.IsNullOrEmpty(Attrs))
                continue;
            object Datas = tpi.GetValue(data, null);
            if (Datas == null)
                continue;
            if (!AllITems.ContainsKey(Attrs))
                AllITems[Attrs] = new Hashtable();
            // Values are matched by Equals, so a later lookup must pass the same type; a boxed int
            // 2 does not match the string "2".
            if (!AllITems[Attrs].ContainsKey(Datas))
                AllITems[Attrs].Add(Datas, ArrayList.Synchronized(new ArrayList()));
            ArrayList ad = (ArrayList)AllITems[Attrs][Datas];
            if (!ad.Contains(data))
                ad.Add(data);
        }
    }

    /// <summary> 初始化表格 </summary>
    /// <param name="callback"> 执行回调 </param>
    public void Init(UnityAction callback = null)
    {
        List<IEnumerable> datas = LoadRes(path);
        for (int i = 0; i < datas.Count; i++)
        {
            LoadTable(datas[i]);
        }
        // Sorting waits until every source is loaded, so the order spans all files; the AllITems
        // lists are not sorted and keep load order.
        KeySort();
        if (callback != null)
            callback();
    }

    /// <summary> 释放表格 </summary> 
    /// <param name="callback"> 执行回调 </param>
    public void Dispose(UnityAction callback = null)
    {
    }

    public object GetObjFromKey(string Key)
    {
        object info = null;
        if (items.ContainsKey(Key))
        {
            info = items[Key];
        }
        return info;
    }
    public object GetObjFromIndex(int _index)
    {
        object info = null;
        if (keys.Count == 0)
            return info;
        if (_index >= 0 && _index < keys.Count)
            info = keys[_index];
        
        return info;
    }

    public void Update()
    {
    }
    /// <summary>
    /// Returns a fresh array of every row with this value for attr, or null rather than an empty
    /// array when either was never seen.
    /// </summary>
    public object[] GETTableDatas(string attr, object data)
    {
        if (AllITems.ContainsKey(attr) && AllITems[attr].ContainsKey(data))
        {
            object[] ts = null;
            ArrayList al = (ArrayList)AllITems[attr][data];
            ts = al.ToArray();
            return ts;
        }

        return null;
    }
    /// <summary> 获取表格数据数量 </summary>
    public int GetTableCount()
    {
        // Counts distinct Names, which can be fewer than the rows reachable through
        // GetObjFromIndex when Names repeat.
        return items.Count;
    }
    /// <summary> 获取不同的种类key </summary>
    public int GetTableKeyCount(string attr)
    {
        int count = 0;
        if (AllITems.ContainsKey(attr))
        {
            count = AllITems[attr].Count;
        }
        return count;
    }
    /// <summary> 获取不同的种类key </summary>
    public object[] GetTableKeys(string attr)
    {
        if (AllITems.ContainsKey(attr))
        {
            Hashtable ht = AllITems[attr];
            List<object> datakey = new List<object>();
            foreach (var i in ht.Keys)
            {
                datakey.Add(i);
            }
            return datakey.ToArray();
        }
        return null;
    }
    /// <summary> 获取表格中某种种类的数量 </summary>
    public int GetTableCount(string attr,object data)
    {
        int count = 0;
        if (AllITems.ContainsKey(attr)&& AllITems[attr].ContainsKey(data))
        {
            ArrayList al = (ArrayList)AllITems[attr][data];
            count = al.Count;
        }
        return count;
    }

    public object GetObjFromIndex(string attr, object data, int _index)
    {
        if (AllITems.ContainsKey(attr) && AllITems[attr].ContainsKey(data))
        {
            ArrayList al = (ArrayList)AllITems[attr][data];
            if(al.Count>_index)
                return al[_index];
        }
        return null;
    }

    public int GetIndexFromKey(string Key)
    {
        // Gives the row's position in the sorted keys list, or -1 for an unknown Name; with
        // repeated Names it is the position of the first-loaded row, the one items holds.
        return items.ContainsKey(Key) ? keys.IndexOf(items[Key]) : -1;
    }

    protected abstract void KeySort();

    protected abstract List<IEnumerable> LoadRes(string url);
}
