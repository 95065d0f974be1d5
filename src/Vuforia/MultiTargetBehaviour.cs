/*
 * Concrete subclass of MultiTargetAbstractBehaviour that adds no members of its own.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
    {
    }
}
