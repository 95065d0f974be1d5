/*
 * Concrete subclass of ObjectTargetAbstractBehaviour that adds no members of its own.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    public class ObjectTargetBehaviour : ObjectTargetAbstractBehaviour
    {
    }
}
