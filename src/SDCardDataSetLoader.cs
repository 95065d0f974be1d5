/*
 * Loads a downloaded recognition dataset from an absolute file path into the Vuforia object
 * tracker and attaches handlers to the trackables it brings. share() returns one lazily created
 * instance. LoadDataSetByPath first deactivates the datasets left active by a previous load. It
 * then creates, loads and activates a new DataSet from the package's xml file and calls
 * ConfigTrackable. The tracker field is fetched only when a dataset is created, so the unload
 * branch runs only after an earlier call has set it.
 */
using UnityEngine;
using System.Collections;
using System;//必须引入
using Vuforia;

/// <summary>
/// load dataset files which is located in sdcard
/// </summary>

using System.IO; //导入IO命名空间
using System.Collections.Generic;

public class SDCardDataSetLoader
{
    /// <summary>
    /// Static counter for the pauses in WaitLoadTrackable; nothing resets it, so the every-fifth
    /// rhythm carries across calls.
    /// </summary>
    private static int num = 0;
    private static SDCardDataSetLoader instance = null;
    private List<DataSet> m_data = new List<DataSet>();
    private List<Trackable> trackableList = new List<Trackable>();
    string externalPath = string.Empty;
    

    public SDCardDataSetLoader()
	{


	}

	/// <summary>
	/// Creates the shared instance on the first call and returns that same object on every later
	/// call.
	/// </summary>
	public static SDCardDataSetLoader share()
	{
		if (instance == null) {
			instance = new SDCardDataSetLoader();
		}
        return instance;
	}

    DataSet mDataset;
    ObjectTracker tracker;


    /// <summary>
    /// 卸载之前的老的识别图
    /// </summary>
    public bool LoadDataSetByPath(DownloadVo vo)
    {

        // Returns false without touching the tracker when Vuforia is disabled; otherwise it
        // returns true only if the new dataset was created, loaded and activated.
        if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
        {

            //卸载上个场景被激活的识别图
            if (mDataset1 != null)
            {
                // The active sets are copied into m_data so the deactivation loop walks a fixed
                // list.
                m_data.Clear();
                IEnumerable<DataSet> datast = tracker.GetActiveDataSets();
                foreach (var d in datast)
                {
                    m_data.Add(d);
                }

                for (int j = 0; j < m_data.Count; j++)
                {
                    tracker.Stop();  // stop the tracker so it can edit the image tracking data set
                    tracker.DeactivateDataSet(m_data[j]);
                    tracker.DestroyDataSet(m_data[j], false);
                    tracker.Start(); // start the tracker so it can edit the image tracking data set
                }

                // Because the field is cleared here, the block below creates a new DataSet on
                // every load.
                mDataset1 = null;
            }

            ValnoniaDebug.Log("start load");

            // Only surface and face packages set the path; any other subtype reuses externalPath
            // from the previous call.
            if (vo is SurfaceDownloadVo)
            {
                externalPath = ((SurfaceDownloadVo)vo).xml.localUrl;
            }
            else if (vo is FaceDownloadVo)
            {
                externalPath = ((FaceDownloadVo)vo).xml.localUrl;
            }
            if (mDataset1 == null)
            {
                try
                {
                    tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
                    mDataset1 = tracker.CreateDataSet();
                }
                catch (Exception ex)
                {
                    Debug.LogError("Failed to CreateDataSet!");
                    // ErrorWork is a struct, so setting both fields initialises it before it goes
                    // to ERROR_MESSAGE listeners.
                    ErrorWork work;
                    work.messsage = "创建识别图数据失败！";
                    work.ea = ErrorAction.no;
                    EventListener.dispatchEvent("ERROR_MESSAGE", work);
                    return false;
                }
            }
            // STORAGE_ABSOLUTE makes Load read externalPath as a full file-system path.
            if (mDataset1.Load(externalPath, VuforiaUnity.StorageType.STORAGE_ABSOLUTE))
            {
                tracker.Stop();
                tracker.ActivateDataSet(mDataset1);
                tracker.Start();
            }
            else
            {
                Debug.LogError("Failed to load dataset!");
                ErrorWork work;
                work.messsage = "识别图文件加载失败，请检查两个文件是否名称相同！";
                work.ea = ErrorAction.no;
                EventListener.dispatchEvent("ERROR_MESSAGE", work);
                return false;
            }
            // Runs after activation so that the new dataset's trackable behaviours exist to be
            // configured.
            ConfigTrackable();
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Loads a fixed file under Application.persistentDataPath into mDataset and activates it;
    /// mDataset and tracker are created first when mDataset is not yet set.
    /// </summary>
    public void Active()
    {
        string externalPath = Application.persistentDataPath+"/ka_Fruit.xml";
        if (mDataset == null)
        {
            tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
            mDataset = tracker.CreateDataSet();
        }
        if (mDataset.Load(externalPath, VuforiaUnity.StorageType.STORAGE_ABSOLUTE))
        {
            tracker.Stop();
            tracker.ActivateDataSet(mDataset);
            tracker.Start();
        }
        else
        {

            tracker.Stop();
            tracker.ActivateDataSet(mDataset);
            tracker.Start();

        }
    }

    public void FreeData()
    {
    }

    /// <summary>
    /// Coroutine form of ConfigTrackable that waits one second whenever num reaches a multiple of
    /// five, for example after the 5th and the 10th handler it adds.
    /// </summary>
    IEnumerator WaitLoadTrackable()
    {

        int i = 0;

        int number = 0;

        IEnumerable<TrackableBehaviour> tbs = TrackerManager.Instance.GetStateManager().GetTrackableBehaviours();
        foreach (var tb in tbs)
        {
            i++;
            ARSoltadexTrackableEventHandler ate = tb.gameObject.GetComponent<ARSoltadexTrackableEventHandler>();
            if (ate != null)
                continue;
            tb.gameObject.name = tb.TrackableName;
            ARSoltadexTrackableEventHandler trackHandler = tb.gameObject.AddComponent<ARSoltadexTrackableEventHandler>();
            string str = tb.TrackableName;
            trackHandler.SetGameTrackableName(str);
            tb.gameObject.AddComponent<TurnOffBehaviour>();
            num++;
            if (num % 5 == 0)
                yield return new WaitForSeconds(1);

        }
        ValnoniaDebug.EnableDebug = true;
        ValnoniaDebug.Log(50, "*", i);
        ValnoniaDebug.EnableDebug = false;
        yield return new WaitForSeconds(0.1f);
    }



    /// <summary>
    /// Renames each trackable's GameObject after its trackable and adds a named
    /// ARSoltadexTrackableEventHandler and a TurnOffBehaviour. Objects that already have the
    /// handler are skipped, so repeated calls only touch new ones. i counts all of them and is
    /// logged with debugging briefly switched on.
    /// </summary>
    public void ConfigTrackable()
    {
        int i = 0;
        IEnumerable<TrackableBehaviour> tbs = TrackerManager.Instance.GetStateManager().GetTrackableBehaviours();
        foreach (var tb in tbs)
        {
            i++;
            ARSoltadexTrackableEventHandler ate = tb.gameObject.GetComponent<ARSoltadexTrackableEventHandler>();
            if (ate != null)
                continue;
            tb.gameObject.name = tb.TrackableName;
            ARSoltadexTrackableEventHandler trackHandler = tb.gameObject.AddComponent<ARSoltadexTrackableEventHandler>();
            string str = tb.TrackableName;
            trackHandler.SetGameTrackableName(str);
            tb.gameObject.AddComponent<TurnOffBehaviour>();
        }
        ValnoniaDebug.EnableDebug = true;
        ValnoniaDebug.Log(50, "*", i);
        ValnoniaDebug.EnableDebug = false;
    }

    DataSet mDataset1;

    /// <summary>
    /// Stops the tracker and waits 5.5 seconds, then destroys every trackable's behaviours together
    /// with their GameObjects. It deactivates mDataset and restarts the tracker half a second
    /// later.
    /// </summary>
    private IEnumerator Co_Unload()
    {
        tracker.Stop(); // stop the tracker so it can edit the image tracking data set

        yield return new WaitForSeconds(5.5f);

        //消除工作
        StateManager sm = TrackerManager.Instance.GetStateManager();
        IEnumerable<TrackableBehaviour> tbs = sm.GetTrackableBehaviours();
        List<TrackableBehaviour> list = new List<TrackableBehaviour>();
        foreach (var tb in tbs)
        {
            list.Add(tb);
        }
        for (int i = 0; i < list.Count; i++)
        {
            sm.DestroyTrackableBehavioursForTrackable(list[i].Trackable, true);
        }


        ValnoniaDebug.Log("DeactivateDataSet");

        tracker.DeactivateDataSet(mDataset); // can be used to  deactivate an active data set

        yield return new WaitForSeconds(0.5f);

        tracker.Start(); // restart the tracker so it can edit the image tracking data set
    }
}
