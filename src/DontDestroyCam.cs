using UnityEngine;

// This script gets attached to the camera and makes sure that it doesn't get destroyed when jumping from menu to refraction

public class DontDestroyCam : MonoBehaviour 
{
    void Awake ()
	{
        DontDestroyOnLoad(gameObject);
        // As in dontDestroyLoader, a later scene's copy sees two cameras and destroys itself.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy (gameObject);
        }
    }
}
