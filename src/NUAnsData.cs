/*
 * Answer data for the new-user phase. While nuqi's index is below NewUserAnsNum, questions and
 * prop icons come from the btc table; after that, the base AnswerData behaviour applies.
 * mSetQuestion finds the current row, then loads every row that shares its QuesttionIndex. For
 * each name not yet seen, it registers the name's answer count and adds the row's timer to
 * AllAnsTimer.
 */
using System.Collections.Generic;
using UnityEngine;

public class NUAnsData : AnswerData
{
    private ITableHandle   btc;
    private NewUserQIndex nuqi;
    public NUAnsData(NewUserQIndex nuqi, ITableHandle btc)
    {
        this.btc = btc;
        this.nuqi = nuqi;
    }
    public override void SetQuestion(int grade)
    {
        if (nuqi.GetQIndex() < nuqi.NewUserAnsNum)
            mSetQuestion();
        else
        {
            base.SetQuestion(grade);
        }
    }

    private void mSetQuestion()
    {
        AllAnsTimer = 0;
        // A negative index is clamped to 0. If no row exists there, no questions are set and
        // AllAnsTimer stays 0.
        QuesCData ldd = (QuesCData)btc.GetObjFromIndex(Mathf.Max(0, nuqi.GetQIndex()));
        if (ldd == null) return;
        int QIindex = ldd.QuesttionIndex;
        for (int i = 0; i < btc.GetTableCount(); i++)
        {
            QuesCData Ldd = (QuesCData)btc.GetObjFromIndex(i);
            if (Ldd.QuesttionIndex == QIindex)
            {
                // Any row of the group with a lower indexed value moves nuqi back, so the index
                // ends at the group's earliest row below the current one.
                if (Ldd.indexed < nuqi.GetQIndex())
                    nuqi.SetQIndex(Ldd.indexed);
                if (!QAnsCount.ContainsKey(Ldd.Name))
                {
                    SetIcon(Ldd);
                    QAnsCount[Ldd.Name] = Ldd.ansCount;
                    AllAnsTimer += Ldd.timer;
                }
            }
        }
    }

    protected override void SetPropIcon(QuestionsData QI)
    {
        if (nuqi.GetQIndex() < nuqi.NewUserAnsNum)
            mSetPropIcon(QI);
        else
        {
            base.SetPropIcon(QI);
        }
    }

    private void mSetPropIcon(QuestionsData _QI)
    {
        QuesCData Ldd = (QuesCData)_QI;
        // An existing list is cleared and refilled, so calling this again replaces the props
        // instead of adding to them.
        if (!Props.ContainsKey(Ldd.Name))
        {
            Props[Ldd.Name] = new List<string>();
        }
        else
        { 
            Props[Ldd.Name].Clear();
        }
        for (int i = 0, icount = Ldd.propcount; i < icount; i++)
        {
            // Range(0, 5) yields 0 to 4, and clamping to 3 maps both 3 and 4 to index 3. Index 3
            // is therefore picked with probability 2/5, and each of 0, 1 and 2 with probability
            // 1/5.
            int ii = Mathf.Min(3, Random.Range(0, 5));
            PropData PD = (PropData)(GameFacade.Instance.GetObjFromIndex("PropT", ii));
            Props[Ldd.Name].Add(PD.Name);
        }
    }
}
