/*
 * Concrete component for KeepAliveAbstractBehaviour; Unity requires a VuforiaBehaviour on the same
 * object.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    [RequireComponent(typeof(VuforiaBehaviour))]
    public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
    {
        
    }
}
