/*
 * Builds and serves a round's question list. CreateQuestion fills AnsData.All_questions with
 * distinct question names drawn by difficulty, and SetQuestions replaces that list with one passed
 * in. The getters read names, answers and progress from the shared AnsData, which the constructor
 * creates over the question table.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class AnsInit : IAnsHandle, IInitAnsHandle,IGetQuestionData {
	
	public AnsInit(ITableHandle IconT, ITableHandle QuesT, ITableHandle PropT)
    {
		this.IconT = IconT;
		this.QuesT = QuesT;
		this.PropT = PropT;
        ansData = new AnsData(QuesT);
	}

    IGetTableITemFromKey IconT;
    IGetTableITemFromAttr QuesT;
    IGetTableITemFromKey PropT;

    public int GetqdLeftAnsCount()
    {
        return ansData.GetqdLeftAnsCount();
    }

    //生成游戏题目数据
    public void CreateQuestion(int grade)
    {
        // Clears the previous list, index and total timer, so each call starts a fresh round.
        Dispose();
        int AnsCount = 10;
        int count = 0;

        // The loop ends only once 10 distinct names have been added. Draws that match no question,
        // or that repeat a name, just try again.
        while (count < AnsCount)
        {
            //根据游戏等级选取题目难度
            int Diffiulty = Formula.QuestionDiffiulty(grade);

            // Unity's integer Range excludes the upper bound, so the title index runs from 1 to
            // 10.
            int index = UnityEngine.Random.Range(1, 11);

            object[] ade = QuesT.GETTableDatas("TitleIndex", index);

            List<object> listade = new List<object>(ade);

            // Keeps only rows whose difficulty equals the one chosen for this draw. For example,
            // with difficulty 2, every row of difficulty 1 or 3 is dropped.
            listade.RemoveAll(
                delegate (object obj)
                {
                    QuestionsData qsdata = (QuestionsData)obj;

                    if (qsdata.difficulty == Diffiulty)
                    {
                        return false;
                    }
                    return true;
                }
                );

            object[] ades = listade.ToArray();
            if (ades.Length == 0)
            {

            }
            else
            {
                QuestionsData qd = (QuestionsData)ades[UnityEngine.Random.Range(0, ades.Length)];


                //添加进一个游戏题目存储中
                if (!ansData.All_questions.Contains(qd.Name))
                {
                    ansData.All_questions.Add(qd.Name);

                    count++;
                }
            }
        }

        if (count == 0)
        {
            CreateQuestion(grade);
        }

        // AnsNextqd compares qindex against AllQCount to detect the end of the round.
        ansData.AllQCount = ansData.All_questions.Count;
    }

    public void SetQuestions(object data)
    {
        ansData.qindex = 0;
        // The list is stored as given, not copied, and qindex is reset so the round starts again
        // at its first question.
        ansData.All_questions = (List<string>)data;
        ansData.AllQCount = ansData.All_questions.Count;
    }


    public object GetCreateQuestions()
    {
        return ansData.All_questions;
    }

    public int GetQCount() {

        return ansData.All_questions.Count;
    }
    //根据题目的名字返回答案数据
    public object GetQuestion(string _qd)
    {
        // Only names in the current round are looked up; any other name returns null.
        if (ansData.All_questions.Contains(_qd))
        {
            QuestionsData qd = (QuestionsData)QuesT.GETTableDatas("Name", _qd)[0];
            if (qd != null)
            {
                return qd.Anss;
            }
        }
        return null;
    }

    public void Dispose()
    {
        ansData.All_questions.Clear();
        ansData.qindex = 0;
        ansData.AllAnsTimer = 0;
    }

    public object GetCurrentQd()
    {
        return ansData.qd;
    }

    public int GetqdIndex() {
        return ansData.qindex;
    }

    /// <summary>
    /// Returns false until a current question has been loaded through AnsData.nextqd.
    /// </summary>
    public bool IsAns(string _icon)
    {
        if (ansData.qd == null) {
            return false;
        }
        return ansData.qd.Anss.Contains(_icon);
    }
}
