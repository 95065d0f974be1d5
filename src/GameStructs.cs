/*
 * Declares plain value records for card tracking, audio clips, icons, ranks and shown objects,
 * plus static download bookkeeping in Record. The structs are copied on assignment, so changing a
 * copy leaves the stored one unchanged.
 */
using System.Collections.Generic;

public struct ArCardState
{
    public string m_name;
    public bool m_start;
}

public struct AudioCutTime
{
    public float Cmin;
    public float Cmax;
    public float Emin;
    public float Emax;
}

public struct AudioMusic
{
    public string name;
    public string chineseName;
    public string type;
    public float Cmin;
    public float Cmax;
    public float Emin;
    public float Emax;
}

public struct AudioObject
{
    public int num;
    public bool ischinese;
    public int toaudioNum;
    public string name;
    public string localpath;
}

public struct ErrorWork
{
    public string messsage;
    /// <summary>
    /// A default ErrorWork has ea equal to no, the zero member.
    /// </summary>
    public ErrorAction ea;
}

public struct ICONState
{
    public bool isProp;
    public string Data;
}

public struct IconBeahavoirState
{
    public bool IsProp;
    public int TimerIndex;
    public float Interval;
    public string IconData;
}

public struct MusicCut
{
    public bool bexchange;
    public float min;
    public float max;
    public int AudioNum;
}

public struct RankList
{
    /// <summary>
    /// The dictionary is a reference, so copies of a RankList share it, and a default RankList
    /// holds null.
    /// </summary>
    public Dictionary<string, object> paramsITem;
}

public struct UserBodyData
{
    public string uname;
    public int urgrade;
    public float uexp;
}

public struct SegmentBodyData
{
    public int SegmentGrade;
    public int SegmentStarNum;
    public int SegmentAllStarNum;
    public string SegmentName;
}

public struct ShoutOBJ
{
    public int num;
    public bool bplay;
}

public struct ShowObject
{
    public int num;
    public string name;
    public bool ischinese;
    public float ctime;
    public bool isaudio;
    public bool isanimation;
    public string localPath;
    public int cardtype;
    public int soundype;
    public int count;
    /// <summary>
    /// The @ prefix lets the keyword field serve as a member name.
    /// </summary>
    public int @field;
    public int type;
    public string description;
}

public struct TrackState
{
    public bool state;
    public string name;
}

public static class Record
{
    /// <summary>
    /// These static arrays and the string stay null until some code assigns them.
    /// </summary>
    public static string[] baseDownName;
    public static string[] allDownName;
    public static string lastBookName;
}
