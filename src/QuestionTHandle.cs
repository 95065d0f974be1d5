/*
 * Loads question rows from every file in a directory, tags each row with its file's title and id,
 * and sorts rows by indexed, then TitleIndex, then difficulty.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary> 
/// 题目表格
/// </summary>
public class QuestionTHandle : BaseTable<XmlQuestionData>
{
    public QuestionTHandle(string url) : base(url)
    {
    }

    protected override void KeySort()
    {
        keys.Sort((x, y)=> 
        {
            QuestionsData qx = (QuestionsData)x;
            QuestionsData qy = (QuestionsData)y;
            // Ties fall through: rows with equal indexed are ordered by TitleIndex, and only if
            // that also ties, by difficulty.
            int result = qx.indexed.CompareTo(qy.indexed);
            if (result == 0)
                result = qx.TitleIndex.CompareTo(qy.TitleIndex);
            if (result == 0)
                result = qx.difficulty.CompareTo(qy.difficulty);
            return result;
        });
    }

    protected override List<IEnumerable> LoadRes(string url)
    {
        List<IEnumerable> ie = new List<IEnumerable>();
        loaddir = new LoadDirRes(url);
        loaddir.loadReses();//加藏数据表格文本
        List<string> keys = loaddir.files;
        for (int i = 0; i < keys.Count; i++)
        {

            string xml = loaddir.loadsingleObj<LoadObjTxt>(keys[i],keys[i]).ToString();
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xml);
            XmlElement xn = xd.DocumentElement;
            ie.Add(xn);
        }
        return ie;
    }

    protected override void InitOptionTable(object data, XmlQuestionData t)
    {
        // data is the file's root element, so all questions from one file share its title and id;
        // a missing or non-numeric id makes int.Parse throw.
        XmlElement xe = (XmlElement)(data);
        string title = xe.GetAttribute("title");
        int id = int.Parse(xe.GetAttribute("id"));
        t.TitleIndex = id;
        t.Title = title;
    }
}
