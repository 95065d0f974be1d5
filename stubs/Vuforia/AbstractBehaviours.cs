// Stand-in for the Vuforia AR SDK (5.x/6.x era) component bases that the app's src/Vuforia scripts derive from
// (the *AbstractBehaviour classes), the Unity-player implementations, ComponentFactoryStarterBehaviour and
// VuforiaRuntimeUtilities. VuforiaAbstractBehaviour is the AR camera: when it starts it opens the camera device
// and initialises and starts the object tracker, and each frame while the camera runs it calls the
// trackables-updated callbacks; when it goes it stops them. Nothing is drawn.
using System;
using UnityEngine;

namespace Vuforia
{
    /// <summary>The platform layer the SDK runs on (Android, iOS, editor play mode or none).</summary>
    public interface IUnityPlayer
    {
    }

    public class NullUnityPlayer : IUnityPlayer
    {
    }

    public class AndroidUnityPlayer : IUnityPlayer
    {
    }

    public class IOSUnityPlayer : IUnityPlayer
    {
    }

    public class PlayModeUnityPlayer : IUnityPlayer
    {
    }

    public static class VuforiaRuntimeUtilities
    {
        /// <summary>Vuforia is switched on in this build; no licence check is made here.</summary>
        public static bool IsVuforiaEnabled()
        {
            return true;
        }

        public static bool IsPlayMode()
        {
            return Application.isEditor;
        }
    }

    public abstract class VuforiaAbstractBehaviour : MonoBehaviour
    {
        private IUnityPlayer mUnityPlayer;
        private Action mTrackablesUpdated;

        public void SetUnityPlayerImplementation(IUnityPlayer implementation)
        {
            mUnityPlayer = implementation;
        }

        public void RegisterTrackablesUpdatedCallback(Action callback)
        {
            mTrackablesUpdated += callback;
        }

        protected virtual void Start()
        {
            CameraDevice.Instance.Init(CameraDevice.CameraDirection.CAMERA_BACK);
            CameraDevice.Instance.Start();
            ObjectTracker tracker = TrackerManager.Instance.InitTracker<ObjectTracker>();
            foreach (DataSet dataSet in tracker.GetActiveDataSets())
                TrackerManager.Instance.GetStateManager().AssociateTrackableBehaviours(dataSet);
            tracker.Start();
        }

        protected virtual void Update()
        {
            if (CameraDevice.Instance.IsStarted && mTrackablesUpdated != null)
                mTrackablesUpdated();
        }

        protected virtual void OnDestroy()
        {
            ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
            if (tracker != null)
                tracker.Stop();
            CameraDevice.Instance.Deinit();
        }
    }

    /// <summary>Installs the SDK's component factory; the stand-in adds its behaviours directly, so it holds nothing.</summary>
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
    }

    public abstract class KeepAliveAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class MaskOutAbstractBehaviour : MonoBehaviour
    {
        public Material maskMaterial;
    }

    public abstract class TurnOffAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class ReconstructionAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class ReconstructionFromTargetAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class SmartTerrainTrackerAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class TextRecoAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class VideoBackgroundAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class VideoTextureRendererAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class WebCamAbstractBehaviour : MonoBehaviour
    {
    }

    // Target kinds other than image targets: the stand-in tracker never finds them, they keep NOT_FOUND.
    public abstract class MarkerAbstractBehaviour : TrackableBehaviour
    {
    }

    public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour
    {
    }

    public abstract class ObjectTargetAbstractBehaviour : TrackableBehaviour
    {
    }

    public abstract class PropAbstractBehaviour : TrackableBehaviour
    {
    }

    public abstract class SurfaceAbstractBehaviour : TrackableBehaviour
    {
    }

    public abstract class WordAbstractBehaviour : TrackableBehaviour
    {
    }
}
