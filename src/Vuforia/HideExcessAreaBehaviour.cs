/*
 * Concrete Vuforia excess-area component; its body adds nothing to
 * HideExcessAreaAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class HideExcessAreaBehaviour : HideExcessAreaAbstractBehaviour
    {
    }
}
