/*
 * Loads the rank table from one XML file and orders its rows by RankValue, ascending.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class RankTHandle : BaseTable<RankData>
{
    public RankTHandle(string url) : base(url)
    {
    }

    protected override void KeySort()
    {
        keys.Sort((x, y) =>
        {
            return ((RankData)x).RankValue.CompareTo(((RankData)y).RankValue);
        });
    }

    protected override List<IEnumerable> LoadRes(string url)
    {
        int num = url.LastIndexOf("/");
        string dir = url.Substring(0, num);
        // The url must contain '/': "Config/ranktable" gives directory "Config" and file name
        // "ranktable".
        string fileName = url.Substring(num + 1, url.Length - 1 - num);
        loaddir = new LoadDirRes(dir);
        loaddir.loadRes<LoadFileRes>(fileName);//加藏数据表格文本
        string xml = loaddir.loadsingleObj<LoadObjTxt>(fileName, fileName).ToString();
        XmlDocument xd = new XmlDocument();
        xd.LoadXml(xml);
        // Each child node of this root becomes one RankData.
        XmlElement xn = xd.DocumentElement;
        return new List<IEnumerable>() { xn };
    }
}
