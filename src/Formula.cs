/*
 * Small static formulas set a level's icon count, coin reward, prop count, question difficulty,
 * answer count, star rating and repeat rate. RegistorCom walks a transform tree and collects
 * components into a caller-owned list. Most results are truncated to int, so fractional parts are
 * dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Formula {

    /// <summary>
    /// 每关显示的图片
    /// </summary>
    public static int GetAnIconCount(int anscount, int diffy)
    {
        // Example: anscount 3 and diffy 5 give 3 + 2 - 2.0 = 3.
        return  Mathf.FloorToInt (anscount + 2 - diffy* 0.4f);
    }
    public static int GetRewardCoins(int level)
    {
        // The +1 and -1 cancel, so the result equals level; level 4 gives 4.
        return (level +1)- 1;
    }
    public static int GetPropCount(int nqc)
    {
        // Integer division by five, rounded down: nqc 12 gives 2.4, which becomes 2.
        return Mathf.FloorToInt(nqc / 5.0f);
    }
    /// <summary>
    /// 题目的难度
    /// </summary>
    public static int QuestionDiffiulty(int grade)
    {
        // A random value in [0,1] is scaled to [0,0.4], the grade term adds 0.006 per grade, and
        // the sum is mapped to 5x+1 and truncated. For grade 0 with random 0.5 this is 0.2*5+1 =
        // 2, and grade 0 stays within 1..3.
        int _diffy = (int)((UnityEngine.Random.Range(0f, 1f)*4/10f + grade * 6/1000f)*5+1);
        return _diffy;
    }

    public static int QuestionRandomNum(int grade)
    {
        // For grade 0 the result is 1..3, and 4 only when the random value is exactly 1. Each 50
        // grades adds one.
        float _number = UnityEngine.Random.Range(0f, 1f) * 3 + grade / 50.0f + 1;
        return (int)_number;
    }

    /// <summary>
    /// 题目选项数
    /// </summary>
    public static int QuesttionAnsIcons(int qansNum, int difficulty)
    {
        // Example: qansNum 2 and difficulty 3 give 2 + 4 - 2.4 = 3.6, which truncates to 3.
        return (int)(qansNum + 4 - difficulty * 0.8f);
    }

    public static int GetStarLevel(float _percent)
    {
        float per = 1 - _percent;
        // With _percent 0.1, per is 0.9, giving 1. With 0.3 it gives 2. With 0.5 it gives 3.
        return per >= 0.8 ? 1 : per >= 0.6 ? 2 : 3;
    }

    public static float GetrepeaRate(int difficulty)
    {
        // Any difficulty outside 1..5 keeps the 1.5 default.
        float rate = 1.5f;
        switch (difficulty)
        {
            case 1:
                rate = 1.2f;
                break;
            case 2:
                rate = 1.1f;
                break;
            case 3:
                rate = 1f;
                break;
            case 4:
                rate = 0.9f;
                break;
            case 5:
                rate = 0.8f;
                break;
        }
        return rate;
    }

    public static void RegistorCom<T>(ref List<T> Coms,Transform Trans,UnityAction<System.Object> call=null)where T:Component
    {
        // Depth-first over every descendant, not just direct children.
        for (int i = 0; i < Trans.childCount; i++)
        {
            T comp = Trans.GetChild(i).GetComponent<T>();
            // The Contains check stops duplicates, so the callback runs once for each newly added
            // component.
            if (comp != null&&!Coms.Contains(comp))
            {
                Coms.Add(comp);
                if (call != null)
                {
                    call(comp);
                }
            }
            // Recursion happens whether or not this child had a T.
            RegistorCom<T>(ref Coms, Trans.GetChild(i),call);

        }
    }
	
}
