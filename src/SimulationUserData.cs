/*
 * Parses one simulated user from an XML element's attributes; the name attribute also becomes
 * Name, the table's lookup key.
 */
using System.Xml;

public class SimulationUserData : IData
{
    public int id { get; set; }
    public int level { get; set; }
    public string Name { get; set; }
    public string UserName { get; set; }
    public int exp { get; set; }
    public int coin { get; set; }
    public int fightnumber { get; set; }
    public int winnumber { get; set; }
    public double winpercent { get; set; }
    public int division { get; set; }
    public override void Initional(object data)
    {
        NAME = "SimulationUserData";
        division =10;
        XmlElement xe = (XmlElement)(data);
        UserName = xe.GetAttribute("name");
        Name = UserName;
        // Missing numeric attributes make int.Parse throw, since GetAttribute returns an empty
        // string for them.
        exp =int.Parse(xe.GetAttribute("exp"));
        level =int.Parse(xe.GetAttribute("grade"));
        coin =int.Parse(xe.GetAttribute("coin"));
        fightnumber =int.Parse(xe.GetAttribute("fightnumber"));
        winnumber =int.Parse(xe.GetAttribute("winnumber"));
        // The attribute holds a whole percent that is stored as a fraction: 45 becomes 0.45.
        winpercent =int.Parse(xe.GetAttribute("winpercent")) *0.01;
        division = int.Parse(xe.GetAttribute("division"));
    }
}
