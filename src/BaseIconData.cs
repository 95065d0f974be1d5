/*
 * Icon record whose AddValue turns the source file path into an asset path built from that file's
 * name and the icon's Name.
 */
using UnityEngine;
using System.Net.Mime;

public class BaseIconData : IData
{
    public int indexed { set; get; }
    public string Title { set; get; }
    public string url { set; get; }
    public string Name { set; get; }
    public override void AddValue(string type, object data)
    {
        base.AddValue(type, data);
        if (type == "url")
        {
            {
                string curl = (string)data;
                // Name must already be set, as IconT does by calling Initional first. For
                // "Config/Icons/animals", cindex is "animals" and url ends in
                // "ARka_animals/ARka_animals_" plus Name.
                int ind = curl.LastIndexOf("/");
                string cindex = curl.Substring(ind+1, curl.Length-1-ind);
                url = ("ARka_20170815/ARka_" +cindex + "/ARka_"+cindex+"_" + Name);
            }
        }
    }
}
