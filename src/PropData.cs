/*
 * Prop record read from XML attributes. Integer attributes use int.Parse, so a missing attribute,
 * read as an empty string, throws. The url is built from the serial number.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class PropData : IData
{
    public PropData()
    {
    }

    public int SerialNum { set; get; }
    public string Name { set; get; }
    public string content { set; get; }
    public string url { set; get; }
    public bool IsSingle { set; get; }
    public bool IsRemote { set; get; }
    public double ConfigValue { set; get; }
    public double UserTimer { set; get; }

    public override void Initional(object data)
    {
        NAME = "PropData";
        XmlElement xmldata = (XmlElement) data;
        SerialNum = int.Parse(xmldata.GetAttribute("SerialNum"));
        Name = xmldata.GetAttribute("Name");
        content = xmldata.GetAttribute("content");
        // Only the exact text "Y" gives true; any other value, or a missing attribute, gives
        // false.
        IsSingle = xmldata.GetAttribute("IsSingle") == "Y" ? true : false;
        IsRemote = xmldata.GetAttribute("IsRemote") == "Y" ? true : false;
        // Parsing with the invariant culture makes "0.5" read the same on any device locale.
        ConfigValue = double.Parse(xmldata.GetAttribute("ConfigValue"), CultureInfo.InvariantCulture);
        // The asset path depends only on SerialNum, e.g. 3 gives a path ending in "daoju_3".
        url = "ARka_20170815/daoju_" + SerialNum.ToString();
    }
}
