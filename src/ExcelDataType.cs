/// <summary>
/// Plain record for one advert: name, picture, link, show flag.
/// </summary>
public class ExcelDataType
{
    public string name;
    public string picture;
    public string link;
    public bool show;
}
