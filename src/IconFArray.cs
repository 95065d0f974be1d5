/*
 * Schedules which launch ticks emit answer, prop or filler icons during one question. Init reads
 * ansCount, difficulty, timer and repeatRate from the question data and then builds the schedule.
 * Candidate ticks cover the window from 2 seconds to half the question time; a subset of them is
 * reserved, and a random part of that subset is marked true. Update counts down repeaRate seconds
 * per tick and calls onFashe with 1 for a true tick, 0 for a false one, and 2 for an unreserved
 * candidate. The overloads that take an icons map make a similar selection on a caller's map that
 * uses the values 2, 0 and 1.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 默认发射方式
/// </summary>
public class IconFArray : IconArrayHandle, AnsIHandle
{
    protected int pCount, ansCount, difficulty, alltimer, fasheindex;
    protected float fashetime, repeaRate;
    /// <summary>
    /// Reserved tick index mapped to false (reported as 0) or true (reported as 1); an entry is
    /// removed when its tick fires.
    /// </summary>
    protected Dictionary<int, bool> fasheTimerarry;
    /// <summary>
    /// Candidate tick indices; a tick outside this list fires nothing.
    /// </summary>
    protected List<int> fasheTime;
    protected UnityAction<int> onFashe;
    public IconFArray()
    {
        fasheTimerarry = new Dictionary<int, bool>();
        fasheTime = new List<int>();
    }
    public virtual void Init(UnityAction<int>  _onFashe, IData id, int pcount)
    {
        onFashe = _onFashe;
        pCount = pcount;
        ansCount = (int)id.GetValue("ansCount");
        difficulty = (int)id.GetValue("difficulty");
        alltimer = (int)id.GetValue("timer");
        // The value is unboxed as a double before narrowing; casting a boxed double straight to
        // float would throw.
        repeaRate = (float)(double)id.GetValue("repeatRate");
        FasheArray();
    }
    #region Update

    public void Update()
    {
        // fashetime starts at 0, so the first Update already fires tick 1. Each later tick comes
        // repeaRate seconds after the previous one.
        fashetime -= Time.deltaTime;
        if (fashetime <= 0)
        {
            fashetime = repeaRate;
            fasheindex++;
            // Ticks outside the candidate window only advance fasheindex.
            if (!fasheTime.Contains(fasheindex))
                return;
            if (fasheTimerarry.ContainsKey(fasheindex))
            {
                int state = fasheTimerarry[fasheindex] == true ? 1 : 0;
                if (onFashe != null)
                    onFashe(state);
                fasheTimerarry.Remove(fasheindex);
            }
            else
            {
                // The tick is a candidate that was not reserved, so a filler launch (2) is
                // requested.
                if (onFashe != null)
                    onFashe(2);
            }
        }
    }
    #endregion
   
    public void Dispose()
    {
        onFashe = null;
        fasheTimerarry.Clear();
    }
    #region Set Fashe Array
    protected virtual void FasheArray()
    {
        List<int> arrynum = AllFasheArray();
        fasheTime = arrynum;
        // tacount is the answer-icon count from Formula. tcount adds pCount prop slots, and
        // PFasheArray later leaves tacount reserved ticks false, one per answer icon.
        int		tacount = Formula.GetAnIconCount(ansCount, difficulty);
        int tcount = tacount +  pCount;
        APFasheArray(tcount, arrynum);
        PFasheArray(tacount);
        fasheindex = 0;

    }
    protected virtual List<int> AllFasheArray()
    {
        List<int> arry = new List<int>();
        // Example: alltimer 20 and repeaRate 0.5 give num 40. Ticks whose time falls in [2, 10]
        // seconds are 4 through 20, which makes 17 candidates.
        int num = Mathf.RoundToInt(alltimer / repeaRate);
        for (int i = 0; i <= num; i++)
        {
            if (i * repeaRate >= 2f && i * repeaRate <= alltimer * 0.5f)
            {
                arry.Add(i);
            }
        }
        return arry; 
    }
    protected void APFasheArray(int fcount, List<int> arraynum)
    {
        int chosen = 0;
        int tca = arraynum.Count;
        // The inner loop keeps reserving until fcount is reached, so the j = 0 pass, whose
        // threshold is 0, already takes the earliest unreserved candidates in order. For example,
        // fcount 5 over candidates 4..20 reserves ticks 4 to 8. With fewer candidates than fcount,
        // all of them are reserved.
        float tes = ((alltimer * 0.5f) - 3) / fcount;
        for (int j = 0; j < Mathf.Min(fcount, tca); j++)
        {
            for (int jk = 0; jk < tca; jk++)
            {
                int tmp = Mathf.Min(jk, (tca - 1));
                if (!fasheTimerarry.ContainsKey(arraynum[tmp]) && (arraynum[tmp] * repeaRate >= (tes * j)))
                {
                    fasheTimerarry[arraynum[tmp]] = false;
                    chosen++;
                    if (chosen >= fcount)
                        break;
                }
                else
                    continue;
            }
            if (chosen >= fcount)
                break;
        }
    }
    protected void PFasheArray(int qcount)
    {
        // Example: 5 reserved ticks and qcount 3 mark 2 random ticks true and leave 3 false. If no
        // more than qcount ticks are reserved, nothing is marked.
        List<int> fat = new List<int>(fasheTimerarry.Keys);
        fat.Sort((int x, int y) => { return x.CompareTo(y); });
        Debug.Log("答案数量：" + qcount + "---道具数量：" + pCount + "---发射间隔：" + repeaRate);
        if ((fasheTimerarry.Count - qcount) <= 0)
            return;
        int index = Mathf.Min(fasheTimerarry.Count - qcount, fasheTimerarry.Count);
        for (int j = 0; j < index; j++)
        {
            // Random.Range with int bounds excludes the upper bound, so the index always lies
            // inside fat.
            int tmpa = Mathf.Min(UnityEngine.Random.Range(0, fat.Count), fat.Count - 1);
            fasheTimerarry[fat[tmpa]] = true;
            fat.RemoveAt(tmpa);
        }
    }
    #endregion

    public void CreateIconArray(object data, UnityAction<object> call)
    {
    }
    /// <summary>
    /// Same candidate rule as AllFasheArray, but with the time and rate passed in.
    /// </summary>
    protected List<int> _AllFasheArray(float _alltimer, float _repeaRate)
    {
        List<int> arry = new List<int>();
        int num = Mathf.RoundToInt(_alltimer / _repeaRate);
        for (int i = 0; i <= num; i++)
        {
            if (i * _repeaRate >= 2f && i * _repeaRate <= _alltimer * 0.5f)
            {
                arry.Add(i);
            }
        }
        return arry;
    }
    /// <summary>
    /// Works on a caller's map in which 2 marks a free tick and 0 a reserved one. Every tick in
    /// arraynum must be a key of icons, or the indexer throws. The spacing uses the alltimer field,
    /// not a parameter.
    /// </summary>
    protected void FasheArray(int fcount, float _repeaRate, List<int> arraynum, Dictionary<int, int> icons)
    {
        int chosen = 0;
        int tca = arraynum.Count;
        float tes = ((alltimer * 0.5f) - 3) / fcount;
        for (int j = 0; j < Mathf.Min(fcount, tca); j++)
        {
            for (int jk = 0; jk < tca; jk++)
            {
                int tmp = Mathf.Min(jk, (tca - 1));
                if (icons[arraynum[tmp]]==2 && (arraynum[tmp] * _repeaRate >= (tes * j)))
                {
                    icons[arraynum[tmp]] = 0;
                    chosen++;
                    if (chosen >= fcount)
                        break;
                }
                else
                    continue;
            }
            if (chosen >= fcount)
                break;
        }
    }
    /// <summary>
    /// Collects ticks whose value is not 2 and sets fc - qcount of them at random to 1. When fc is
    /// at most qcount, nothing changes.
    /// </summary>
    protected void _PFasheArray(int fc,int qcount,int pc, Dictionary<int, int> icons)
    {
        List<int> fat = new List<int>();
        foreach (KeyValuePair<int, int> icon in icons) {
            if (icon.Value != 2) {
                fat.Add(icon.Key);
            }
        }
        fat.Sort((int x, int y) => { return x.CompareTo(y); });
      
        int index = Mathf.Min(fc -qcount, fc);
        for (int j = 0; j < index; j++)
        {
            int tmpa = Mathf.Min(UnityEngine.Random.Range(0, fat.Count), fat.Count - 1);
            icons[fat[tmpa]] = 1;
            fat.RemoveAt(tmpa);
        }
    }
    private Dictionary <string,Dictionary<int,int>> iconarry;
    public void SetIconArray(object data)
    {
    }
}
