/*
 * Question record read from XML attributes. It holds text, audio names, difficulty, number, answer
 * count, timer and repeat rate, and it splits the answers text into a list.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;
public class XmlQuestionData : QuestionsData
{
    public double repeatRate { set; get; }
    public override void Initional(object data)
    {
        NAME = "XmlQuestionData";
        XmlElement xmldata = (XmlElement) data;
        Content = xmldata.GetAttribute("name");
        AudioQues = xmldata.GetAttribute("questionaudio");
        AudioNormal = xmldata.GetAttribute("normalaudio");
        difficulty = int.Parse(xmldata.GetAttribute("difficulty"));
        indexed = int.Parse(xmldata.GetAttribute("number"));
        ansCount = int.Parse(xmldata.GetAttribute("anscount"));
        timer = int.Parse(xmldata.GetAttribute("timer"));
        // Parsed with the invariant culture so a '.' decimal works on any locale.
        repeatRate = double.Parse(xmldata.GetAttribute("repeatRate"), System.Globalization.CultureInfo.InvariantCulture);
        // The key joins difficulty and text, e.g. 1 and "Cat" give "1Cat".
        Name = difficulty.ToString() + Content;
        // Splits on both the ASCII comma and the full-width comma and drops empty pieces, so
        // "a,b，,c" gives a, b and c.
        string[] str = xmldata.GetAttribute("answers").Split(new char[] { ',', '，' }, System.StringSplitOptions.RemoveEmptyEntries);
        Anss = new ArrayList();
        ArrayList cb=new ArrayList();
        for (int i = 0; i < str.Length; i++)
        {
            Anss.Add(str[i]);
            cb.Add(Anss[i]);
        }
    }
}
