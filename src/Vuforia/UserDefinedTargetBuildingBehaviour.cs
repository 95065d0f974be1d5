/*
 * Concrete subclass of UserDefinedTargetBuildingAbstractBehaviour that adds no members of its own.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
    {
    }
}
