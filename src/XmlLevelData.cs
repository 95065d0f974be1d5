/*
 * Level record read from XML, including a minimum and maximum timer.
 */
using UnityEngine;
using System.Xml;

public class XmlLevelData : BaseLevelData
{
    public double mintimer { set; get; }
    public double maxtimer { set; get; }
    public override void Initional(object data)
    {
        NAME = "LevelData";
        XmlElement xmldata = (XmlElement)data;
        Title = xmldata.GetAttribute("name");
        // The number attribute is both the key and SerialNum, so LevelT keys and sorts levels by
        // the same value, and a non-numeric number throws on the next line.
        Name = xmldata.GetAttribute("number");
        SerialNum = int.Parse(Name);
        ActiveGrade = int.Parse(xmldata.GetAttribute("activegrade"));
        DifficultyGrade = int.Parse(xmldata.GetAttribute("difficulty"));
        // Both timers use the invariant culture, so "1.5" parses the same on every locale.
        mintimer = double.Parse(xmldata.GetAttribute("mintimer"), System.Globalization.CultureInfo.InvariantCulture);
        maxtimer = double.Parse(xmldata.GetAttribute("maxtimer"), System.Globalization.CultureInfo.InvariantCulture);
    }
}
