/*
 * Base for tables held in one XML file. The path is split into a directory and a file name, the
 * file is loaded, and each element under the root becomes a T stored under its Name. Subclasses
 * pick T by calling Initional<T> and then sort keys by their own field; here XmlLevelData keys are
 * sorted by SerialNum.
 */
using UnityEngine;
using System.Xml;
using System.Reflection;

//游戏关卡配置
public class LevelT : IBaseTable
{
    public LevelT()
    {
        NAME = "LevelT";
    }
    public override void Initional(object data)
    {
        Initional<XmlLevelData>(data);
        // Sorting runs after loading, so key order follows SerialNum rather than file order.
        keys.Sort(((object x, object y) => (((XmlLevelData)items[x]).SerialNum.CompareTo(((XmlLevelData)items[y]).SerialNum))));
    }
    protected override void Initional<T>(object data)
    {
        string datastr = (string)data;
        // "Config/LevelConfig" gives directory "Config" and file "LevelConfig"; a path with no '/'
        // makes Substring(0, -1) throw.
        int endindex = datastr.LastIndexOf("/");
        string direcpath= datastr.Substring(0, endindex);
        string filename = datastr.Substring(endindex + 1, datastr.Length - 1-endindex);
        loaddir = new LoadDirRes(direcpath);
        loaddir.loadRes<LoadFileRes>(filename);
        string context = loaddir.loadsingleObj<LoadObjTxt>(filename, filename).ToString();
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(context);
        XmlElement xmlRoot = xmlDoc.DocumentElement;
        foreach (XmlNode node in xmlRoot)
        {
            XmlElement m = node as XmlElement;
            // Comments and other non-element nodes are skipped.
            if (m == null) continue;
            IData doc = new T();
            doc.Initional(m);
            string name = (string)(doc.GetValue("Name", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public));
            // The first item with a given Name is kept, yet keys gets the name each time it
            // appears.
            if (!items.ContainsKey(name))
            {
                items[name] = doc;
            }
            keys.Add(name);
        }
    }
 }
