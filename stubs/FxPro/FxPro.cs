// Stand-in for the FxPro image effect: keeps its settings; Init takes them up for the renderer,
// which is not here.
using UnityEngine;

public class FxPro : MonoBehaviour
{
	public bool ChromaticAberration, BlurCOCTexture, DOFEnabled, LensCurvatureEnabled;

	// Not FxPro's: the four settings as the last Init took them up.
	public bool[] applied = new bool[4];

	public void Init(bool searchForNonDepthmapAlphaObjects)
	{
		applied = new[] { ChromaticAberration, BlurCOCTexture, DOFEnabled, LensCurvatureEnabled };
	}
}
