using UnityEngine;
using Prime31;

public class GeneralController : MonoBehaviour {

	private TweenAlpha fader;
	private string sceneName;
	private string currentCountry;

	void  Start ()
	{
		EtceteraAndroid.hideProgressDialog();
	}
	
	void Awake() 
	{
		//Getting our fader TweenAlpha from the tag "fader".
		fader = GameObject.FindGameObjectWithTag("fader").GetComponent<TweenAlpha>();

		if(PlayerPrefs.HasKey("CountryCode")){
			currentCountry = PlayerPrefs.GetString("CountryCode");
		}else {
			currentCountry = "Default";
		}
	}

	public void OnHome(string value)
	{
		//Checking what sceneName we have when we press the button.
		sceneName = value;
		//Play the fader alpha func.
		OnFade();
	}
	/// <summary>
	/// Reversing the fader fades the screen out. NGUI calls OnLoadScene on this object by name when
	/// the tween ends, so renaming that method breaks the callback.
	/// </summary>
	void OnFade()
	{
		//Playing the tween alpha script in reverse.
		fader.PlayReverse();
		//Calling the func called "OnLoadScene()".
		fader.callWhenFinished = "OnLoadScene";
		//Setting the event target to game object.
		fader.eventReceiver = gameObject;
	}
	//When we call this func the current loadLevel sceneName + _Android will load.
	void OnLoadScene()
	{
		// Names passed to OnHome must lack the suffix. For example, "Menu" loads "Menu_Android".
		Application.LoadLevel(sceneName + "_Android");

	}

	//When we call this func we restart the current scene.
	public void OnReset()
	{
		Application.LoadLevelAsync(Application.loadedLevelName);
	}
}
