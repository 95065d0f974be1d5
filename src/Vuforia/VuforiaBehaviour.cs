/*
 * Main Vuforia scene component. It exposes a lazily found instance and, in Awake, installs the
 * platform's player implementation before starting the component factory.
 */
using UnityEngine;

namespace Vuforia
{
    public class VuforiaBehaviour : VuforiaAbstractBehaviour
    {
        private static VuforiaBehaviour mVuforiaBehaviour = null;
        public static VuforiaBehaviour Instance
        {
            get
            {
                // The result is cached on first access. If the scene has no VuforiaBehaviour,
                // FindObjectOfType returns null and the search runs again on every later access.
                if (mVuforiaBehaviour == null)
                {
                    mVuforiaBehaviour = FindObjectOfType<VuforiaBehaviour>();
                }

                return mVuforiaBehaviour;
            }
        }

        protected void Awake()
        {
            // We need to set the Unity player implementation before we do
            // any other Vuforia operation (i.e. before we initialize)
            // depending on the platform we are running on.
            // NOTE: if we are running in Unity editor mode we are using the identity
            // implementation

            IUnityPlayer unityPlayer = new NullUnityPlayer();
            // Android and iOS get their own players. On any other platform, PlayModeUnityPlayer is
            // used when IsPlayMode is true; otherwise the NullUnityPlayer default stays.
            if (Application.platform == RuntimePlatform.Android)
            {
                unityPlayer = new AndroidUnityPlayer();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                unityPlayer = new IOSUnityPlayer();
            }
            else if (VuforiaRuntimeUtilities.IsPlayMode())
            {
                unityPlayer = new PlayModeUnityPlayer();
            }
                
            SetUnityPlayerImplementation(unityPlayer);
            // Added only after SetUnityPlayerImplementation, which keeps the order the note above
            // requires.
            gameObject.AddComponent<ComponentFactoryStarterBehaviour>();                
        }
    }
}
