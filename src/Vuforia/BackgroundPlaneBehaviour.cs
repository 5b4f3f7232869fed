/*
 * Concrete Vuforia background plane component; its body adds nothing to
 * BackgroundPlaneAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour
    {
    }
}
