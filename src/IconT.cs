/*
 * Loads every icon file in a resource directory into the table. Each file is XML whose root
 * carries a title and whose child elements each become an XmlIconData. Each icon receives the file
 * path, from which BaseIconData builds its asset url, and the file's title, which GetMuticalObj
 * later filters by. Items are stored under the icon's Name and their keys are appended in file and
 * element order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using LitJson;
using System.Reflection;


public class IconT : IBaseTable
{
    public override void Initional(object data)
    {
        Initional<XmlIconData>(data);
    }
    public IconT()
    {
        NAME = "IconT";
    }
    protected override void Initional<T>(object data)
    {
        // loadReses must run before files is read, because the file list comes from that load.
        loaddir = new LoadDirRes((string)data);
        loaddir.loadReses();
        List<string> loadedfiles = loaddir.files;
        
        {//初始化配置表主题文件
            for (int i = 0; i < loadedfiles.Count; i++)
            {
                string context = loaddir.loadsingleObj<LoadObjTxt>(loadedfiles[i], loadedfiles[i]).ToString();
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities in the XML are not fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(context);
                XmlElement xmlRoot = xmlDoc.DocumentElement;
                string title = xmlRoot.GetAttribute("title");
                // Every child node is cast to XmlElement, so the files are expected to hold only
                // element children.
                foreach (XmlElement m in xmlRoot)
                {
                    T iData = new T();
                    iData.Initional(m);
                    // Name is read by reflection after Initional, so it must be a public instance
                    // member of T.
                    string name = (string)iData.GetValue("Name", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    iData.AddValue("url", (string)data + "/" + loadedfiles[i]);
                    iData.AddValue("Title", title);
                    // A repeated name keeps the first item in items but still appends to keys, so
                    // keys can list a name twice.
                    if (!items.ContainsKey(name))
                    {
                        items[name] = iData;
                    }
                    keys.Add(name);
                }
            }
        }
    }
    public override object[] GetMuticalObj(params object[] data)
    {
        // Only the one-argument query is handled; any other count returns null.
        if (data.Length == 1)
        {
            return GetMuticalObj1(data[0]);
        }
        return null;
    }
    private object[] GetMuticalObj1(object data)
    {
        // The argument must be a string title; icons are matched by exact Title equality.
        string knum = (string)data;
        List<object> retobj = new List<object>();
        foreach (var key in items.Keys)
        {
            BaseIconData question = (BaseIconData)items[key];
            if (question.Title == knum)
                retobj.Add(question);
        }
        return retobj.ToArray();
    }
    private object[] GetMuticalObj2(object data1,object data2)
    {
        List<object> retobj = new List<object>();
        foreach (var item in items.Keys)
        {
            string name = (string) item;
            JsonIconData jsqd = (JsonIconData) items[name];
            if (jsqd.width == (int) data1 && jsqd.height == (int) data2)
                retobj.Add(jsqd);
        }
        return retobj.ToArray();
    }
}
