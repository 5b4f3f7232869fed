/*
 * Concrete Vuforia image target component; its body adds nothing to ImageTargetAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
    {
    }
}
