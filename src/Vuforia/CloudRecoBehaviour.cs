/*
 * Concrete Vuforia cloud recognition component; its body adds nothing to
 * CloudRecoAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class CloudRecoBehaviour : CloudRecoAbstractBehaviour
    {
    }
}
