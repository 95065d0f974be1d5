// Stand-in for TalkingDataPlugin (the TalkingData app-analytics SDK). No analytics service is reached: each call
// is written to the log.
using UnityEngine;

public static class TalkingDataPlugin
{
    public static void SetLogEnabled(bool enable)
    {
        Log("SetLogEnabled(" + enable + ")");
    }

    public static void SetExceptionReportEnabled(bool enable)
    {
        Log("SetExceptionReportEnabled(" + enable + ")");
    }

    public static void SessionStarted(string appKey, string channelId)
    {
        Log("SessionStarted(" + appKey + ", " + channelId + ")");
    }

    public static void SessionStoped()
    {
        Log("SessionStoped()");
    }

    public static void TrackEventWithLabel(string eventId, string eventLabel)
    {
        Log("TrackEventWithLabel(" + eventId + ", " + eventLabel + ")");
    }

    public static void TrackPageBegin(string pageName)
    {
        Log("TrackPageBegin(" + pageName + ")");
    }

    public static void TrackPageEnd(string pageName)
    {
        Log("TrackPageEnd(" + pageName + ")");
    }

    private static void Log(string call)
    {
        Debug.Log("TalkingData: " + call);
    }
}
