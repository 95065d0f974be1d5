/*
 * Lazily created singleton that switches the Vuforia ObjectTracker on and off. Each call looks the
 * tracker up again from TrackerManager. It does nothing if no tracker exists or the tracker is
 * already in the wanted state, so repeated start or stop calls have no extra effect.
 */
using UnityEngine;
using Vuforia;

public class TrackStateManage
{
    private ObjectTracker tracker;
    private static TrackStateManage instance;
    public TrackStateManage()
    {

    }

    public static TrackStateManage Shared()
    {
        if (instance == null)
        {
            instance = new TrackStateManage();
        }
        return instance;
    }
    //open the tracking
    public void starttrack()
    {
        tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        if (tracker != null && !tracker.IsActive)//start only if not already active
        {
            tracker.Start();
        }
       
    }

    //close the tracking
    public void stoptrack()
    {
        tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        if (tracker != null && tracker.IsActive)//stop only if active
        {
            tracker.Stop();
        }
    }

}
