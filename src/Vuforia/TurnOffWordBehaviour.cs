/*
 * At wake, when Vuforia is enabled, removes this object's MeshRenderer and destroys its child
 * named "Text", so neither is drawn at runtime.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    public class TurnOffWordBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Use this for initialization
        /// </summary>
        void Awake()
        {
            // Check if Vuforia is initialized
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                MeshRenderer meshRenderer = this.GetComponent<MeshRenderer>();
                GameObject.Destroy(meshRenderer);

                Transform text = this.transform.Find("Text");

                // Find returns null when no direct child has that name, so objects without a Text
                // child are left alone.
                if (text != null)
                {
                    GameObject.Destroy(text.gameObject);
                }
            }
        }
    }
}
