/*
 * Question entry for the new-user table that reads the XmlQuestionData attributes first, then its
 * own counts, flight time and the theme index.
 */
using UnityEngine;
using System.Xml;

public class QuesCData : XmlQuestionData
{
    public int propcount { set; get; }
    public int QuesttionIndex { set; get; }
    public int IconCount { set; get; }
    public int IconFlyTime { set; get; }

    public override void Initional(object data)
    {
        base.Initional(data);
        NAME = "XmlQuestionData";
        XmlElement xmldata = (XmlElement)data;
        QuesttionIndex = int.Parse(xmldata.GetAttribute("QuesttionIndex"));
        IconCount = int.Parse(xmldata.GetAttribute("IconCount"));
        // TitleIndex comes from each element here, not from a file root as in QuestionT.
        TitleIndex = int.Parse(xmldata.GetAttribute("TitleIndex"));
        propcount = int.Parse(xmldata.GetAttribute("propcount"));
        IconFlyTime= int.Parse(xmldata.GetAttribute("flytimer"));
    }
}
