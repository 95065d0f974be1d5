/*
 * Launch schedule for the new-user phase. While nuqi's index is below NewUserAnsNum, it reserves
 * ticks for the raw ansCount instead of the Formula count and keeps only the first IconCount
 * candidate ticks. Past that phase it follows IconFArray.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class NewIconArray : IconFArray
{
    private int AllIconNum;
    private NewUserQIndex nuqi;
    public NewIconArray(NewUserQIndex nuqi)
    {
        this.nuqi = nuqi;
    }
    public override void Init(UnityAction<int> _onFashe, IData id, int pcount)
    {
        if (nuqi.GetQIndex() < nuqi.NewUserAnsNum)
            AllIconNum = (int)id.GetValue("IconCount");
        base.Init(_onFashe, id, pcount);
    }

	protected override void FasheArray ()
	{
        List<int> fa = AllFasheArray();
        fasheTime = fa;
		int	dAnsCount = nuqi.GetQIndex() < nuqi.NewUserAnsNum ? ansCount : Formula.GetAnIconCount(ansCount, difficulty);
        int tcount = dAnsCount + pCount;
        APFasheArray(tcount, fa);
        PFasheArray(dAnsCount);
		fasheindex = 0;
	}
    protected override List<int> AllFasheArray()
    {
        if (nuqi.GetQIndex() < nuqi.NewUserAnsNum)
            return mAllFaArray();
        return base.AllFasheArray();
    }
    private List<int> mAllFaArray()
    {
        List<int> arry = new List<int>();
        int num = Mathf.RoundToInt(alltimer / repeaRate);
        int m = 0;
        for (int i = 0; i <= num; i++)
        {
            if (i * repeaRate >= 2f && i * repeaRate <= alltimer * 0.5f)
            {
                // Only the first AllIconNum candidates are kept. For example, IconCount 3 over
                // candidates 4..20 keeps ticks 4, 5 and 6.
                if(m<AllIconNum)
                arry.Add(i);
                m++;
            }
        }
        return arry;
    }
}
