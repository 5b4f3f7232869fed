using UnityEngine;

// This script gets attached to the camera and makes sure that it doesn't get destroyed when jumping from menu to refraction

public class DontDestroyCam : MonoBehaviour 
{
    void Awake ()
	{
        // Unlike dontDestroyLoader, no duplicate check is made here.
        DontDestroyOnLoad(gameObject);
    }
}
