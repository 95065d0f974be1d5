/*
 * Connects Vuforia tracking events for one image target to MultiGameManage. When the target's
 * status changes, it records found or lost in slot m_SetNum and takes or releases the AR camera
 * through the shared isControlCamera flag. It then tells the ModelRender under this object that
 * tracking was found or lost. It registers with the TrackableBehaviour on the same object in
 * Start, so no events arrive before then.
 */
using UnityEngine;

namespace Vuforia
{
    public class MultiTrackableEventHandler : MonoBehaviour,
                                                    ITrackableEventHandler
    {

        #region PRIVATE_MEMBER_VARIABLES

        private TrackableBehaviour mTrackableBehaviour;
        /// <summary>
        /// Index of this card's slot in MultiGameManage; it has to be 0 to 2 for the state to be
        /// recorded.
        /// </summary>
        public int m_SetNum;
        public string modelName;
        #endregion // PRIVATE_MEMBER_VARIABLES

        ImageTargetBehaviour ImageComponents;

        #region UNTIY_MONOBEHAVIOUR_METHODS
        void Start()
        {
            // Without a TrackableBehaviour on this object, the handler never receives events.
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }

            ImageTargetBehaviour imageTarget = GetComponent<ImageTargetBehaviour>();
        }
        #endregion // UNTIY_MONOBEHAVIOUR_METHODS

        public void SetGameTrackableName(string name)
        {
            // modelName is read by the log lines in this class.
            modelName = name;
            TrackState te;
            te.name = name;
            te.state = false;
        }
            

        #region PUBLIC_METHODS
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            // Detected, tracked and extended-tracked all count as found; any other status,
            // including not found, counts as lost.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                ValnoniaDebug.Log("show: !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!"+m_SetNum+ modelName);
                MultiGameManage.instance.SetStateOfEvent(m_SetNum,true);
				// A found card releases the camera only if it was held, and clearing the flag
				// makes later found events skip the call.
				if ( MultiGameManage.instance.isControlCamera)
				{
					MultiGameManage.instance.ControlARMainCamera (false);
					MultiGameManage.instance.isControlCamera = false;
				}

                OnTrackingFound();
            }
            else
            {
                MultiGameManage.instance.SetStateOfEvent(m_SetNum,false); 
				// A lost card starts the camera glide once; the flag stops repeated lost events
				// from restarting it.
				if ( !MultiGameManage.instance.isControlCamera)
				{
					MultiGameManage.instance.ControlARMainCamera (true);
					MultiGameManage.instance.isControlCamera = true;
				}
                OnTrackingLost();
            }
        }
        #endregion // PUBLIC_METHODS

        private void OnTrackingFound()
        {
            ValnoniaDebug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + modelName);
            // Searches this object and its children; a target without a ModelRender is skipped.
            ModelRender modelrender = GetComponentInChildren<ModelRender>();

            if (modelrender != null)
            {
                modelrender.TrackFound();
            }
        }
         
        void OnTrackingLost()
        {
            ModelRender modelrender = GetComponentInChildren<ModelRender>();

            if (modelrender != null)
            {
                modelrender.TrackLost();
            }
        }
    }
}
