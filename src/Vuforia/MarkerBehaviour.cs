/*
 * Concrete subclass of MarkerAbstractBehaviour that adds no members of its own.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    public class MarkerBehaviour : MarkerAbstractBehaviour
    {
    }
}
