/*
 * Concrete subclass of ReconstructionAbstractBehaviour that adds no members of its own.
 */
using UnityEngine;


namespace Vuforia
{
    public class ReconstructionBehaviour : ReconstructionAbstractBehaviour 
    {
    }
}
