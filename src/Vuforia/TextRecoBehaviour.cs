/*
 * Concrete subclass of TextRecoAbstractBehaviour that adds no members of its own.
 */
using UnityEngine;
using Vuforia;

using System.Collections.Generic;    // List
using System.Threading;              // Thread


namespace Vuforia
{
    public class TextRecoBehaviour : TextRecoAbstractBehaviour
    {
    }
}
