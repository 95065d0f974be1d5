/*
 * Describes one icon slot in an answer layout, read from a JSON object. It holds the answer group,
 * combination index, grid X and Y, whether the slot is the answer, and the icon size split from
 * its text form.
 */
using UnityEngine;
using LitJson;
public class IconPosData : IData
{
    public bool IsAnswer = false;
    public string Name { set; get; }
    public string ansGroupsName { set; get; }
    public string iconSizeName { set; get; }
    public int GroupIndex { set; get; }
    public int PosXIndex { set; get; }
    public int PosYIndex { set; get; }
    public int SizeX { set; get; }
    public int SizeY { set; get; }
    public override void Initional(object data)
    {
        NAME = "IconPosData";
        JsonData jdata = (JsonData) data;
        ansGroupsName = jdata["答案规格"].ToString();
        GroupIndex = int.Parse(jdata["组合方式序号"].ToString());
        iconSizeName = jdata["图标规格"].ToString();
        PosXIndex = int.Parse(jdata["X坐标"].ToString());
        PosYIndex = int.Parse(jdata["Y坐标"].ToString());
        IsAnswer = bool.Parse(jdata["是否是答案"].ToString());
        // The size text must be "W*H": "2*3" gives SizeX 2 and SizeY 3, while text without a '*'
        // throws when index 1 is read.
        string[] sizestr = iconSizeName.Split('*');
        SizeX = int.Parse(sizestr[0]);
        SizeY = int.Parse(sizestr[1]);
        // The key joins group, combination index and size text, e.g. "A", 1 and "2*3" give
        // "A12*3".
        Name = ansGroupsName + GroupIndex.ToString() + iconSizeName;
    }
    public override void AddValue(string type, object data)
    {
        base.AddValue(type, data);
    }
}
