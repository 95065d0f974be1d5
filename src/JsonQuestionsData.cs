/*
 * Question record read from a JSON object: theme, text, two audio names, difficulty, number,
 * answer count, timer and the list of answer strings.
 */
using System.Collections;
using UnityEngine;
using LitJson;

public class JsonQuestionsData : QuestionsData
{ 
    public override void Initional(object data)
    {
        NAME = "QuestionsData";
        JsonData jdata = (JsonData)data;
        Title = jdata["主题"].ToString();
        Content = jdata["题目文字"].ToString();
        AudioQues = jdata["问题"].ToString();
        AudioNormal = jdata["通用音频"].ToString();
        difficulty = int.Parse(jdata["难度"].ToString());
        indexed = int.Parse(jdata["序号"].ToString());
        ansCount = int.Parse(jdata["答案数量"].ToString());
        timer = int.Parse(jdata["时间"].ToString());
        // The key joins difficulty and text, e.g. difficulty 2 and "Which one" give "2Which one",
        // so the same text at two difficulties stays distinct.
        Name = difficulty.ToString() + Content;
        int butcount = jdata["答案"].Count;
        Anss = new ArrayList();
        ArrayList cb=new ArrayList();
        // Answers keep their JSON array order.
        for (int i = 0; i < butcount; i++)
        {
            Anss.Add(jdata["答案"][i].ToString());
            cb.Add(Anss[i]);
        }
    }
}
