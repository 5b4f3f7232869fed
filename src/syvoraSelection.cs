using UnityEngine;

public class syvoraSelection : MonoBehaviour {

	private string syvoraValue;
	
	void Awake() 
	{
		//Getting the current scene name from the unity load level mehtod.
		syvoraValue = Application.loadedLevelName;


	}
	void  Start ()
	{
		// Stores this scene's name under "Syvora" on each start, so the key holds the last such
		// scene loaded.
		PlayerPrefs.SetString("Syvora",syvoraValue);
	}

}
