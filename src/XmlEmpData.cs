/*
 * Experience-per-grade record read from XML attributes, keyed by grade. Unlike EmpData's JSON
 * reader, this one does not create RewardProps.
 */
using UnityEngine;
using System.Xml;

public class XmlEmpData : EmpData
{
    public override void Initional(object data)
    {
        XmlElement xmldata = (XmlElement) data;
        NAME = "XmlEmpData";
        Grade = int.Parse(xmldata.GetAttribute("grade"));
        RewardCoins = int.Parse(xmldata.GetAttribute("coins"));
        RewardPropsNum = int.Parse(xmldata.GetAttribute("propnum"));
        // No culture is passed, so the total experience is parsed with the device's current
        // culture.
        AllEmpirical = double.Parse(xmldata.GetAttribute("exp"));
        Name = Grade.ToString();
    }
}
