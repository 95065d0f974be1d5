/*
 * Listens to a Vuforia image target's tracking changes and reports them to GameManage, to a
 * Region_Capture in the scene and as named events through EventListener. SetGameTrackableName must
 * run before tracking events, because it registers the target with GameManage and stores the slot
 * used when setting found and lost state. On found or lost, the shared GameManage.isControlCamera
 * flag lets the AR main camera be switched only when the flag is in the opposite state, and the
 * handler flips it after switching.
 */
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class ARSoltadexTrackableEventHandler : MonoBehaviour,
                                            ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES

        private TrackableBehaviour mTrackableBehaviour;
        /// <summary>
        /// Slot returned by GameManage when SetGameTrackableName registers this target; stays 0
        /// until then.
        /// </summary>
        public int m_SetNum = 0;
        public string modelName;
        private ImageTargetBehaviour ImageComponents;
        private Region_Capture rc;

        #endregion // PRIVATE_MEMBER_VARIABLES

        #region UNTIY_MONOBEHAVIOUR_METHODS
        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // Registration is skipped when no TrackableBehaviour is on this object, and then no
            // tracking callbacks arrive.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }

            ImageTargetBehaviour image = GetComponent<ImageTargetBehaviour>();
            rc = FindObjectOfType<Region_Capture>();
            if (rc != null)
            {
                // Only targets whose names start with d_, d2_ or d3_ are handed to Region_Capture;
                // others still report tracking but are not registered with it.
                if (image.TrackableName.IndexOf("d_") == 0 || image.TrackableName.IndexOf("d2_") == 0 || image.TrackableName.IndexOf("d3_") == 0)
                {
                    if (rc != null)
                        rc.SetImageTarget(this.gameObject);
                }
            }
        }	
        #endregion MONOBEHAVIOR_METHODS

        public void SetGameTrackableName(string name)
        {
            modelName = name;
            TrackState track;
            track.name = name;
            track.state = false;
            // The new entry starts as not tracked; the returned value becomes m_SetNum for later
            // SetStateOfEvent calls.
            m_SetNum = GameManage.instance.AddToGameManageTrackStateList(track);
        }

        #region PUBLIC_METHODS

        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            // Detected, tracked and extended-tracked all count as found; every other status counts
            // as lost.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                if (rc != null)
                    rc.mTrackableBehaviour = mTrackableBehaviour;
                // Turns debug logging on globally each time a target is found.
                ValnoniaDebug.EnableDebug = true;
                ValnoniaDebug.Log("show: !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + m_SetNum + modelName);
                GameManage.instance.SetStateOfEvent(m_SetNum, true);
                // Because the flag is shared, a second target found while it is already false does
                // not call ControlARMainCamera again.
                if (GameManage.instance.isControlCamera)
                {
                    ValnoniaDebug.Log(50, "-", gameObject.name + m_SetNum+ " found ");
                    GameManage.instance.ControlARMainCamera(false);
                    GameManage.instance.isControlCamera = false;
                }
                EventListener.dispatchEvent("RECOGNITIONPICTUREFOUND", new object());
            }
            else
            {
                // Clears Region_Capture's trackable so it no longer points at a lost target.
                if (rc != null)
                    rc.mTrackableBehaviour = null;
                GameManage.instance.SetStateOfEvent(m_SetNum, false);
                // Restores the AR main camera only if a found event earlier turned it off.
                if (!GameManage.instance.isControlCamera)
                {
                    ValnoniaDebug.Log(50, "-", gameObject.name + "valnonia lost ");
                    GameManage.instance.ControlARMainCamera(true);
                    GameManage.instance.isControlCamera = true;
                }

                EventListener.dispatchEvent("RECOGNITIONPICTURELOST", new object());
            }
        }

        private void OnTrackingFound()
        {
            ValnoniaDebug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + modelName);
            // Passing true includes inactive children, so every renderer and collider in the
            // hierarchy is switched.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Enable rendering:
            foreach (Renderer component in rendererComponents)
                component.enabled = true;

            // Enable colliders:
            foreach (Collider component in colliderComponents)
                component.enabled = true;
        }


        private void OnTrackingLost()
        {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Disable rendering:
            foreach (Renderer component in rendererComponents)
                component.enabled = false;

            // Disable colliders:
            foreach (Collider component in colliderComponents)
                component.enabled = false;
        }

        #endregion // PUBLIC_METHODS
    }
}
