/*
 * Keeps this loader across scene loads; a later duplicate destroys its object.
 */
using UnityEngine;

public class dontDestroyLoader : MonoBehaviour {

	public void Awake() 
	{
		DontDestroyOnLoad(this);
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy (gameObject);
		}
	}
	
}
