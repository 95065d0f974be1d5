/*
 * Loads every question file in a resource directory. Each file's root gives a title and a numeric
 * id, and each child element becomes an XmlQuestionData. Each item then receives the file path,
 * the title and the id as TitleIndex through AddValue. Questions are then looked up by TitleIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using LitJson;
using System.Reflection;


public class QuestionT : IBaseTable
{
    public override void Initional(object data)
    {
        Initional<XmlQuestionData>(data);
    }
    public QuestionT()
    {
        NAME = "QuestionT";
    }
    protected override void Initional<T>(object data)
    {
        loaddir = new LoadDirRes((string)data);
        loaddir.loadReses();
        List<string> loadedfiles = loaddir.files;
        {//初始化配置表主题文件
            for (int i = 0; i < loadedfiles.Count; i++)
            {
                string context = loaddir.loadsingleObj<LoadObjTxt>(loadedfiles[i], loadedfiles[i]).ToString();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(context);
                XmlElement xmlRoot = xmlDoc.DocumentElement;
                string title = xmlRoot.GetAttribute("title");
                // The root must carry a numeric id; a missing one throws before any question in
                // that file is read.
                int titleindex = int.Parse(xmlRoot.GetAttribute("id"));
                foreach (XmlElement m in xmlRoot)//遍历每一个问题
                {
                    T iData = new T();
                    iData.Initional(m);
                    string name = (string)iData.GetValue("Name", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    iData.AddValue("url", (string)data + "/" + loadedfiles[i]);
                    iData.AddValue("Title", title);
                    // Passed as a boxed int, which QuestionsData.AddValue unboxes into TitleIndex.
                    iData.AddValue("TitleIndex", titleindex);
                    // Name is difficulty plus text, so two questions with the same difficulty and
                    // text, even in different files, collide and the first is kept.
                    if (!items.ContainsKey(name))
                    {
                        items[name] = iData;
                    }
                    keys.Add(name);
                }
            }
        }
    }
    public override object[] GetMuticalObj(params object[] data)
    {
        if (data.Length == 1)
        {
            return GetMuticalObj1(data[0]);
        }
        return null;
    }
    private object[] GetMuticalObj1(object data)
    {
        // The argument must be a boxed int; another type, such as a long or a string, throws on
        // this cast.
        int knum = (int)data;
        List<object> retobj = new List<object>();
        foreach (var key in items.Keys)
        {
            QuestionsData question = (QuestionsData)items[key];
            if (question.TitleIndex == knum)
                retobj.Add(question);
        }
        return retobj.ToArray();
    }
}
