// Stand-in for the Vuforia AR SDK (5.x/6.x era): TrackableBehaviour with its Status, ITrackableEventHandler,
// Trackable and the ImageTargetBehaviour package script. A trackable's status changes when the stand-in tracker
// is told that the camera sees or loses its target (TrackerStandIn.Track/Lose); the change is raised to the
// registered handlers as the SDK does.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    /// <summary>A target the tracker knows: one named target of a dataset.</summary>
    public interface Trackable
    {
        string Name { get; }
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        [SerializeField] protected string mTrackableName = "";
        protected Status mStatus = Status.NOT_FOUND;
        protected Trackable mTrackable;
        private List<ITrackableEventHandler> mTrackableEventHandlers = new List<ITrackableEventHandler>();

        public string TrackableName { get { return mTrackableName; } }

        public Trackable Trackable { get { return mTrackable; } }

        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler)
        {
            if (!mTrackableEventHandlers.Contains(trackableEventHandler))
                mTrackableEventHandlers.Add(trackableEventHandler);
        }

        internal void Bind(Trackable trackable)
        {
            mTrackable = trackable;
            mTrackableName = trackable.Name;
        }

        /// <summary>Sets the status and, when it changed, tells every registered handler that is still alive.</summary>
        internal void SetStatus(Status newStatus)
        {
            Status previous = mStatus;
            mStatus = newStatus;
            if (previous == newStatus)
                return;
            foreach (ITrackableEventHandler handler in mTrackableEventHandlers.ToArray())
            {
                Object unityObject = handler as Object;
                if (!ReferenceEquals(unityObject, null) && unityObject == null)
                    continue;
                handler.OnTrackableStateChanged(previous, newStatus);
            }
        }
    }

    /// <summary>The package script the tracker puts on the GameObject it makes for each image target.</summary>
    public class ImageTargetBehaviour : TrackableBehaviour
    {
    }
}
