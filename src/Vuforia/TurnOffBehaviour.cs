/*
 * At wake, when Vuforia is enabled, removes this object's MeshRenderer and MeshFilter, so its mesh
 * is not drawn at runtime.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    public class TurnOffBehaviour : TurnOffAbstractBehaviour
    {
        /// <summary>
        /// Use this for initialization
        /// </summary>
        void Awake()
        {
            // Check if Vuforia is initialized
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
                // Destroy takes effect at the end of the frame, so the components still exist for
                // the rest of Awake.
                GameObject.Destroy(meshRenderer);

                MeshFilter meshFilter = GetComponent<MeshFilter>();
                GameObject.Destroy(meshFilter);
            }
        }
    }
}
