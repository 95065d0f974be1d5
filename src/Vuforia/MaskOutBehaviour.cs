/*
 * At start-up, when Vuforia is enabled, points every material slot of this object's renderer at
 * maskMaterial.
 */
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// Our simple MaskOut behaviour handling code.
    /// </summary>
    public class MaskOutBehaviour : MaskOutAbstractBehaviour
    {
        public MaskOutBehaviour()
        {
        }

        /// <summary>
        /// Start() is called on frame when script is enabled just before any 
        /// of the Update methods is called the first time
        /// </summary>
        void Start()
        {
            // If Vuforia is properly initialized configure the masking
            // object
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                Renderer r = GetComponent<Renderer>();
                // Only the slot count is taken from r.materials; the slots are then filled through
                // the shared material properties.
                int nbSharedMaterials = r.materials.Length;
                // One slot is set directly. With more slots, say 3, a new 3-element array all
                // holding maskMaterial is built and assigned whole, because Unity applies
                // sharedMaterials only when the array itself is reassigned.
                if (nbSharedMaterials == 1)
                    r.sharedMaterial = maskMaterial;
                else
                {
                    Material[] sharedMaterials = new Material[nbSharedMaterials];
                    for (int i = 0; i < nbSharedMaterials; i++)
                        sharedMaterials[i] = maskMaterial;
                    r.sharedMaterials = sharedMaterials;
                }
            }
        }
    }
}
