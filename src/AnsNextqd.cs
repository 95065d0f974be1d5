/// <summary>
/// Advances through the round's question list, moving qindex on by one for each successful load.
/// IsFinishAll reports true once qindex reaches the round total.
/// </summary>
public class AnsNextqd : IAnsHandle, IAnsNextqdHandle {


    public AnsNextqd()
    {
    }

    public bool nectqd()
    {
        bool retbool = false;
        if (ansData.qindex < ansData.All_questions.Count)
        {
            return nectqd(ansData.All_questions[ansData.qindex]);
        }

        return retbool;
    }

    /// <summary>
    /// qindex advances only when the lookup succeeds, so a name missing from the table leaves the
    /// position unchanged.
    /// </summary>
    public bool nectqd(string QName)
    {
        bool retbool = false;
        if (ansData.qindex < ansData.AllQCount)
        {
            retbool = ansData.nextqd(QName);

        }
        if (retbool)
        {
            ansData.qindex++;
        }

        return retbool;
    }

    //是否已完成所有题目
    public bool IsFinishAll()
    {
        return ansData.qindex >= ansData.AllQCount;
    }

}
