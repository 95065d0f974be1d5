// Stand-in for the Vuforia AR SDK (5.x/6.x era) tracking API: TrackerManager, Tracker, ObjectTracker, DataSet,
// StateManager, VuforiaUnity.StorageType, and TrackerStandIn, the host hook through which the start says which
// target the camera sees. A dataset loads from its XML file (each ImageTarget element one named target; the .dat
// file of the same name must lie beside it, as the SDK needs both). Activating a dataset makes a GameObject with
// an ImageTargetBehaviour for each of its targets. No image is recognised: the start's `track NAME` / `lose NAME`
// set the target's status.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Vuforia
{
    public static class VuforiaUnity
    {
        public enum StorageType
        {
            STORAGE_ABSOLUTE
        }
    }

    public abstract class Tracker
    {
        public bool IsActive { get; private set; }

        public virtual bool Start()
        {
            IsActive = true;
            return true;
        }

        public virtual void Stop()
        {
            IsActive = false;
        }
    }

    public class ObjectTracker : Tracker
    {
        private readonly List<DataSet> mDataSets = new List<DataSet>();
        private readonly List<DataSet> mActiveDataSets = new List<DataSet>();

        internal ObjectTracker()
        {
        }

        public DataSet CreateDataSet()
        {
            DataSet dataSet = new DataSet();
            mDataSets.Add(dataSet);
            return dataSet;
        }

        public bool ActivateDataSet(DataSet dataSet)
        {
            if (dataSet == null || !dataSet.IsLoaded || !mDataSets.Contains(dataSet))
            {
                Debug.LogError("Vuforia: could not activate the dataset");
                return false;
            }
            if (!mActiveDataSets.Contains(dataSet))
                mActiveDataSets.Add(dataSet);
            TrackerManager.Instance.GetStateManager().AssociateTrackableBehaviours(dataSet);
            return true;
        }

        public bool DeactivateDataSet(DataSet dataSet)
        {
            if (!mActiveDataSets.Remove(dataSet))
                return false;
            foreach (TrackableBehaviour tb in TrackerManager.Instance.GetStateManager().BehavioursOf(dataSet))
                tb.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
            return true;
        }

        /// <summary>The app destroys a dataset only after deactivating it, and keeps its targets' objects.</summary>
        public bool DestroyDataSet(DataSet dataSet, bool destroyGameObjects)
        {
            return !mActiveDataSets.Contains(dataSet) && mDataSets.Remove(dataSet);
        }

        /// <summary>A stopped tracker tracks nothing: the targets of its active datasets are lost.</summary>
        public override void Stop()
        {
            base.Stop();
            foreach (DataSet dataSet in mActiveDataSets)
                foreach (TrackableBehaviour tb in TrackerManager.Instance.GetStateManager().BehavioursOf(dataSet))
                    tb.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
        }

        public IEnumerable<DataSet> GetActiveDataSets()
        {
            return mActiveDataSets.ToArray();
        }
    }

    public class DataSet
    {
        internal sealed class ImageTarget : Trackable
        {
            public string Name { get; }

            internal ImageTarget(string name)
            {
                Name = name;
            }
        }

        internal readonly List<ImageTarget> mTrackables = new List<ImageTarget>();
        internal bool IsLoaded { get; private set; }

        internal DataSet()
        {
        }

        /// <summary>Reads the targets from the dataset's XML file; false when it or its .dat file is missing or unreadable.</summary>
        public bool Load(string path, VuforiaUnity.StorageType storageType)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path) || !File.Exists(Path.ChangeExtension(path, ".dat")))
            {
                Debug.LogError("Vuforia: dataset " + path + " could not be found");
                return false;
            }
            List<ImageTarget> targets = new List<ImageTarget>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                foreach (XmlElement element in doc.GetElementsByTagName("ImageTarget"))
                {
                    string name = element.GetAttribute("name");
                    if (name.Length > 0)
                        targets.Add(new ImageTarget(name));
                }
            }
            catch (XmlException e)
            {
                Debug.LogError("Vuforia: dataset " + path + " could not be read: " + e.Message);
                return false;
            }
            mTrackables.AddRange(targets);
            IsLoaded = true;
            return true;
        }
    }

    public class StateManager
    {
        private readonly List<TrackableBehaviour> mBehaviours = new List<TrackableBehaviour>();

        internal StateManager()
        {
        }

        public IEnumerable<TrackableBehaviour> GetTrackableBehaviours()
        {
            mBehaviours.RemoveAll(tb => tb == null);
            return mBehaviours.ToArray();
        }

        public void DestroyTrackableBehavioursForTrackable(Trackable trackable, bool destroyGameObjects)
        {
            foreach (TrackableBehaviour tb in mBehaviours.ToArray())
            {
                if (tb == null || tb.Trackable != trackable)
                    continue;
                mBehaviours.Remove(tb);
                if (destroyGameObjects)
                    Object.Destroy(tb.gameObject);
                else
                    Object.Destroy(tb);
            }
        }

        internal IEnumerable<TrackableBehaviour> BehavioursOf(DataSet dataSet)
        {
            mBehaviours.RemoveAll(tb => tb == null);
            return mBehaviours.FindAll(tb => dataSet.mTrackables.Contains(tb.Trackable as DataSet.ImageTarget));
        }

        /// <summary>Gives each target of the dataset that has no live behaviour a new GameObject with an ImageTargetBehaviour.</summary>
        internal void AssociateTrackableBehaviours(DataSet dataSet)
        {
            mBehaviours.RemoveAll(tb => tb == null);
            foreach (DataSet.ImageTarget target in dataSet.mTrackables)
            {
                if (mBehaviours.Exists(tb => tb.Trackable == target))
                    continue;
                GameObject go = new GameObject("New Game Object");
                ImageTargetBehaviour itb = go.AddComponent<ImageTargetBehaviour>();
                itb.Bind(target);
                mBehaviours.Add(itb);
            }
        }

        internal TrackableBehaviour Find(string targetName, IEnumerable<DataSet> dataSets)
        {
            mBehaviours.RemoveAll(tb => tb == null);
            foreach (DataSet dataSet in dataSets)
                foreach (TrackableBehaviour tb in BehavioursOf(dataSet))
                    if (tb.TrackableName == targetName)
                        return tb;
            return null;
        }
    }

    public class TrackerManager
    {
        private static TrackerManager sInstance;
        private readonly StateManager mStateManager = new StateManager();
        private ObjectTracker mObjectTracker;

        public static TrackerManager Instance
        {
            get
            {
                if (sInstance == null)
                    sInstance = new TrackerManager();
                return sInstance;
            }
        }

        /// <summary>The tracker of that type once it is initialised (the AR camera's VuforiaBehaviour does that), else null.</summary>
        public T GetTracker<T>() where T : Tracker
        {
            return mObjectTracker as T;
        }

        public T InitTracker<T>() where T : Tracker
        {
            if (typeof(T) == typeof(ObjectTracker) && mObjectTracker == null)
                mObjectTracker = new ObjectTracker();
            return GetTracker<T>();
        }

        public StateManager GetStateManager()
        {
            return mStateManager;
        }
    }

    /// <summary>
    /// The host's hook (not part of the SDK): the start's `track NAME` / `lose NAME` tell the tracker that the camera
    /// now sees, or no longer sees, a target. False when no active dataset holds that target or the tracker is stopped.
    /// </summary>
    public static class TrackerStandIn
    {
        public static bool Track(string targetName)
        {
            return SetStatus(targetName, TrackableBehaviour.Status.TRACKED);
        }

        public static bool Lose(string targetName)
        {
            return SetStatus(targetName, TrackableBehaviour.Status.NOT_FOUND);
        }

        private static bool SetStatus(string targetName, TrackableBehaviour.Status status)
        {
            ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
            if (tracker == null || !tracker.IsActive)
            {
                Debug.Log("Vuforia: the object tracker is not running");
                return false;
            }
            TrackableBehaviour tb = TrackerManager.Instance.GetStateManager().Find(targetName, tracker.GetActiveDataSets());
            if (tb == null)
            {
                Debug.Log("Vuforia: no active dataset holds the target " + targetName);
                return false;
            }
            tb.SetStatus(status);
            return true;
        }
    }
}
