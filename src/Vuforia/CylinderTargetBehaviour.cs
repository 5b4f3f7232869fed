/*
 * Concrete Vuforia cylinder target component; its body adds nothing to
 * CylinderTargetAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
    {
    }
}
