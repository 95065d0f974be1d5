/*
 * Concrete subclass of PropAbstractBehaviour that adds no members of its own.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    public class PropBehaviour : PropAbstractBehaviour
    {
    }
}
