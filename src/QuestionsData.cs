/*
 * Question fields shared by the JSON and XML readers; AddValue also sets Title and TitleIndex.
 */
using UnityEngine;
using System.Collections;

public class QuestionsData : IData
{
    public string Name { set; get; }
    public string Title { set; get; }
    public int TitleIndex { set; get; }
    public string Content { set; get; }
    public ArrayList Anss { set; get; }
    public string AudioQues { set; get; }
    public string AudioNormal { set; get; }
    public int difficulty { set; get; }
    public int indexed { set; get; }
    public int ansCount { set; get; }
    public int timer { set; get; }

    public override void AddValue(string type, object data)
    {
        // The base handling runs first, then the two keys handled here are stored.
        base.AddValue(type, data);
        if (type.Equals("Title"))
        {
            Title = (string)data;
        }
        else if (type.Equals("TitleIndex"))
        {
            // The value is unboxed, so only an int works: ("TitleIndex", 3) sets 3, while a long
            // or string throws.
            TitleIndex = (int)data;
        }
    }


}
