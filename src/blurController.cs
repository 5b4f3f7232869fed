/*
 * Switches the same four FxPro effect flags off or on together, then calls Init(true) after
 * setting them.
 */
using UnityEngine;

public class blurController : MonoBehaviour {

	public FxPro blur;
	void  Start ()
	{
	
	}

	public void OnDeBlur()
	{
		blur.ChromaticAberration = false;
		blur.BlurCOCTexture = false;
		blur.DOFEnabled = false;
		blur.LensCurvatureEnabled = false;

    blur.Init(true);
    }
	public void OnBlur()
	{
		blur.ChromaticAberration = true;
		blur.BlurCOCTexture = true;
		blur.DOFEnabled = true;
		blur.LensCurvatureEnabled = true;
		blur.Init(true);
    }

}
