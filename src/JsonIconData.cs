/*
 * Icon record read from a JSON object: theme, name, number, and width and height as integers.
 */
using UnityEngine;
using LitJson;

public class JsonIconData : BaseIconData
{
    public int width { set; get; }
    public int height { set; get; }
    public override void Initional(object data)
    {
        NAME = "IconData";
        JsonData jdata = (JsonData)data;
        Title = jdata["主题"].ToString();
        Name = jdata["名称"].ToString();
        // The number and both dimensions are parsed with int.Parse, so a missing or non-numeric
        // value throws.
        indexed = int.Parse(jdata["编号"].ToString());
        width = int.Parse(jdata["长"].ToString());
        height = int.Parse(jdata["高"].ToString());
    }
    public override void Dispose()
    {
        base.Dispose();
    }
}
