/*
 * Holds per-round quiz state: the chosen question names, the index of the next one, and the
 * current question loaded from the table by name, with its timer and answer count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnsData {

public int timer;
 public int totaltime;
    public List<string> All_questions;
    public int AllAnsTimer { get; set; }

    public int qindex { get; set; }

    public int AllQCount { get; set; }

    public int QAnsCount { get; set; }

	public QuestionsData qd{get; private set; }
	public IGetTableITemFromKey tableSystem{get; private set; }

    public AnsData(IGetTableITemFromKey tableSystem)
	{
		this.tableSystem = tableSystem;
        qindex = 0;
        QAnsCount = 0;
        All_questions = new List<string>();

	}

	/// <summary>
	/// Looks the name up in the table. On a miss qd becomes null and timer and QAnsCount keep their
	/// old values; on a hit both are reset from the question.
	/// </summary>
	public bool nextqd(string _name){
		  qd = (XmlQuestionData)tableSystem.GetObjFromKey(_name);
            bool retbool = qd != null;
            if (retbool){
                timer = qd.timer;
                 QAnsCount = qd.ansCount;
            }

            return retbool;
	}

    public int GetqdLeftAnsCount() 
    {
        return QAnsCount;
    }

    public ArrayList GetQds () 
    {
        // Adapter wraps the list rather than copying it, so changes made through the returned
        // ArrayList reach All_questions.
        ArrayList questions = ArrayList.Adapter(All_questions);
        return questions;
    }

	
}
