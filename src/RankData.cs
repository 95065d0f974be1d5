/*
 * Parses one rank row from an XML element's attributes and uses RankValue, as text, for Name, so
 * RankValue 3 is found under key "3".
 */
using System.Xml;

public class RankData : IData
{
    /// <summary> 标题 </summary>
    public string Name { get; set; }
    /// <summary> 姓名 </summary>
    public string RankName { get; set; }
    public int RankValue { get; set; }
    public int RankGrade { get; set; }
    public int RankStarNum { get; set; }
    public int RankAllStarNum { get; set; }
    public override void Initional(object data)
    {
        XmlElement xe = (XmlElement)(data);
        NAME = "RankData";
        // GetAttribute returns an empty string for a missing attribute, which makes int.Parse
        // throw.
        RankValue = int.Parse(xe.GetAttribute("RankValue"));
        RankName = xe.GetAttribute("RankName");
        RankGrade = int.Parse(xe.GetAttribute("RankGrade"));
        RankStarNum = int.Parse(xe.GetAttribute("RankStarNum"));
        RankAllStarNum = int.Parse(xe.GetAttribute("RankAllStarNum"));
        Name = RankValue.ToString();
    }
}
