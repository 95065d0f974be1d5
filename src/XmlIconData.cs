/*
 * Icon record read from XML: name and number. IconT later supplies Title and the url.
 */
using UnityEngine;
using System.Xml;
using LitJson;

public class XmlIconData : BaseIconData
{
    
    public override void Initional(object data)
    {
        NAME = "XmlIconData";
        XmlElement xmldata = (XmlElement)data;
        Name = xmldata.GetAttribute("name");
        // The number attribute must be an integer, or int.Parse throws.
        indexed = int.Parse(xmldata.GetAttribute("number"));
    }
}
