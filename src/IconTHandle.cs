/*
 * Loads icon rows from every file in a directory and gives each row a title and resource url taken
 * from its file. LoadRes parses each file into its root element, BaseTable builds one row per
 * child node, and InitOptionTable stamps title and url onto each row before it is indexed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Text;
/// <summary> 
/// 图标数据资源表格
/// </summary>
public class IconTHandle : BaseTable<XmlIconData>
{
    public IconTHandle(string url) : base(url)
    {
    }

    protected override void KeySort()
    {
        keys.Sort((x,y)=> 
        {
            return ((BaseIconData)x).indexed.CompareTo(((BaseIconData)y).indexed);
        });
    }

    protected override List<IEnumerable> LoadRes(string url)
    {
        List<IEnumerable> ie = new List<IEnumerable>();
        loaddir = new LoadDirRes(url);
        // Loads every file under the directory url; loaddir.files then lists their names, each
        // used as both resource and object name.
        loaddir.loadReses();//加藏数据表格文本
        List<string> keys = loaddir.files;
        for (int i = 0; i < keys.Count; i++)
        {

            string xml = loaddir.loadsingleObj<LoadObjTxt>(keys[i],keys[i]).ToString();
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xml);
            XmlElement xn = xd.DocumentElement;
            ie.Add(xn);
        }
        return ie;
    }

    protected override void InitOptionTable(object data, XmlIconData t)
    {
        // data is the file's root element, not the row, so every row from one file gets the same
        // Title and folder segment.
        XmlElement xe = (XmlElement)(data);
        string titel = xe.GetAttribute("title");//获取属性title
        t.Title = titel;
        string second=string.Empty;
        switch (titel) {
            case "识字":
                second = "/ARka_shizi";
                break;
            case "英文":
                second = "/ARka_yingwen";
                break;
            case "陆地":
                second = "/ARka_ludi";
                break;
            case "海洋":
                second = "/ARka_haiyang";
                break;
            case "蔬菜":
                second = "/ARka_shucai";
                break;
            case "水果":
                second = "/ARka_shuiguo";
                break;
            case "交通":
                second = "/ARka_jiaotong";
                break;
            case "恐龙":
                second ="/ARka_konlong";
                break;
            case "植物":
                second = "/ARka_zhiwu";
                break;
            case "名址":
                second = "/ARka_mingzhi";
                break;
            default:
                break;
        }
        // The url is the fixed prefix, the folder segment twice, then "_" and Name: title 陆地 with
        // Name "Tiger" gives prefix + "/ARka_ludi/ARka_ludi_Tiger", while an unlisted title leaves
        // second empty and gives prefix + "_Tiger".
        StringBuilder sb = new StringBuilder();
        sb.Append("ARka_20170815");
        sb.Append(second);
        sb.Append(second);
        sb.Append("_");
        sb.Append(t.Name);
        t.url =sb.ToString();
    }
}
