using UnityEngine;
using System.Collections;
using System;
using System.IO;
using Prime31;

/// <summary>
/// Localizes the button sprites, opens the publisher site when online, and saves the sample marker
/// page to the gallery.
/// </summary>
public class MainMenu : MonoBehaviour {
	
	
	
	private TweenAlpha fader;
	private string sceneName;

	public Texture2D[] Markers;

	private WWW www;

	private bool isButton;

	private string currentCountry;

	
	public UIAtlas mainAtlas;
	
	public UISprite[] buttonGraphics;
	
	//Making local variables for our different language out labels.
	
	private TextAsset webSiteAsset;
	public string websiteAddressText;
	private string dismissText;
	private string errorText;
	private string interneterrorText;
	private string pageSavedText;
	private string samplePageText;
	private string savingMarkerPageText;
	private string activityText;
	
	private int numberName;
	
	
	
	//Same as above but for our game objects.
	
	private GameObject _loaderBoxSave;
	private GameObject _loaderWheelSave;
	private GameObject _errorContainer;
	private GameObject _markerSaved;
	

	
	void Awake()
	{
		//Getting our fader TweenAlpha from the tag "fader".
		fader = GameObject.FindGameObjectWithTag("fader").GetComponent<TweenAlpha>();

		// There is no default here. Without the key this is an empty string, which matches neither
		// MY nor SG below.
		currentCountry = PlayerPrefs.GetString("CountryCode");

		//Getting our game objects from their respectable tags (e.g tag = "loaderbox" its gameobject type is called "_loaderBox").
		_loaderBoxSave =  GameObject.FindGameObjectWithTag("LoaderBoxSave");
		_loaderWheelSave = GameObject.FindGameObjectWithTag("LoaderWheelSave");
		_errorContainer = GameObject.FindGameObjectWithTag("ErrorContainer");
	   _markerSaved = GameObject.FindGameObjectWithTag("MarkersSaved");


	}
	
	
	
	//In Start we call to see if we have an internet connection.
	void Start () 
	{
		//Getting the current country from the PlayerPref "CountryCode"

		Debug.Log("Current Country is: " + PlayerPrefs.GetString("CountryCode"));
		// The request starts here so it can finish while the menu is shown. checkConnections only
		// waits on this one result, so every press reuses it.
		www = new WWW("http://www.google.com");
		
		
		//Looping through all our sprite buttons
		foreach (UISprite sprite in buttonGraphics)
		{
			
			if(sprite != null)
			{
				
				// Atlas sprites are named after the object plus the language, e.g. "Buy_German".
				// An "_English" sprite must exist for every button.
				if(mainAtlas.GetSprite(sprite.gameObject.name + "_" + Application.systemLanguage) != null){
					
					sprite.spriteName = sprite.gameObject.name + "_" + Application.systemLanguage;
				}
				else
				{
					
					sprite.spriteName = sprite.gameObject.name + "_" + "English";
				}
				
			}
			
		}
		
	
		
		
		
		//Getting our web adress from the prefs the id is websiteaddress. we first check if the country is MY or SG and their siteassets to the one we have in our resource folder.
		if(currentCountry == "MY" || currentCountry == "SG"){
			// Malaysia and Singapore both take the Malaysian MY address file, whatever the device
			// language.
			webSiteAsset = Resources.Load("Text/Malaysian/MY/" + "websiteaddress") as TextAsset;
			websiteAddressText = webSiteAsset.text;
		}else{
			// This key is filled by LanguageManager before this scene loads.
			websiteAddressText = PlayerPrefs.GetString("websiteaddress");
		}
		
		//Setting our varibles to their appropriate text from the PlayerPref using the ids
		dismissText = PlayerPrefs.GetString("dismiss");
		errorText = PlayerPrefs.GetString("error");
		interneterrorText = PlayerPrefs.GetString("interneterror");
		pageSavedText = PlayerPrefs.GetString("pagesaved");
		samplePageText = PlayerPrefs.GetString("samplepage");
		savingMarkerPageText = PlayerPrefs.GetString("savingmarker");
		activityText = PlayerPrefs.GetString("activity");
	}
	

	
	//When we press the buner button we run the check connection coroutine.
	public void OnBuy()
	{
		StartCoroutine(checkConnections());

	
	}
	
	
	//When we press the try button we start the save image coroutine.
	public void OnTry()
	{
		StartCoroutine(saveImage());
	}
	
	
	public void OnAR(string value)
	{
		//Checking what sceneName we have when we press the button.
        sceneName = value;
		//Play the fader alpha func.
		OnFade();
	}
	void OnFade()
	{
		//Playing the tween alpha script in reverse.
		fader.PlayReverse();
		//Calling the func called "OnLoadScene()".
		fader.callWhenFinished = "OnLoadScene";
		//Setting the event target to game object.
		fader.eventReceiver = gameObject;
	}
	//When we call this func, the scene called "sceneName" will load.
	void OnLoadScene()
	{
		Debug.Log("Loading Scene " +sceneName);
        
         Application.LoadLevel(sceneName);

	}
	/// <summary>
	/// Waits for the probe started in Start. Any error counts as offline and fades in the error
	/// panel.
	/// </summary>
	IEnumerator checkConnections()
	{
		//checking the connection position of the coroutine
		yield return  www;
		
		//If there is no connection to the internet, if error is not empty.
		if(!string.IsNullOrEmpty(www.error))
		{
			
			// play the "error container" animation.
			_errorContainer.GetComponent<TweenAlpha>().PlayForward();
			
				yield return new WaitForSeconds(0f);

        }
	

		
		//otherwise we run the code below
		
		//if we have an internet connection we load the website form the address above.

		else if(!string.IsNullOrEmpty(websiteAddressText))
		{
			// The fixed address below is used only when this text is empty.
			Application.OpenURL(websiteAddressText);


		}
		else
		{
			Application.OpenURL("http://www.book-publisher.example");
		}
		
	}
	
	/// <summary>
	/// Copies the marker image out of streaming assets to external storage, then asks Etcetera to
	/// add that file to the gallery.
	/// </summary>
	IEnumerator saveImage()
	{
		
		//wait for the end of frame
		yield return new WaitForEndOfFrame();

        if (!Directory.Exists("/sdcard/fennelor/"))
        {
			Directory.CreateDirectory("/sdcard/fennelor/");
        }

        //Play the loader graphic from above when in this function
        _loaderBoxSave.GetComponent<TweenAlpha>().PlayForward();
        _loaderWheelSave.GetComponent<TweenAlpha>().PlayForward();

        // On Android, streaming assets sit inside the APK, so they are read through WWW rather
        // than File.
        WWW data = new WWW(Application.streamingAssetsPath + "/marker.png");

        //Checking when we reached the end of the WWW call
        yield return data;

        File.WriteAllBytes("/sdcard/fennelor/marker.png", data.bytes);

        yield return data.bytes;


        // The gallery name is "marker_" plus day-month-year and hour.minute.second. "s" has no
        // leading zero, so 7 seconds shows as "7".
        string filename = string.Format("{0}_{1:dd-MM-yy_HH.mm.s}.png", "marker", DateTime.Now);

        if (EtceteraAndroid.saveImageToGallery("/sdcard/fennelor/marker.png",  filename))
        {

            //Stop the loader graphic from above we dont need it anymore
            _loaderBoxSave.GetComponent<TweenAlpha>().PlayReverse();
            _loaderWheelSave.GetComponent<TweenAlpha>().PlayReverse();

            // Only a successful save shows the saved notice. A failure just hides the loaders and
            // logs.
            _markerSaved.GetComponent<TweenAlpha>().PlayForward();

            
        }
        else
        {

            //If there is any problems we remove the loaders as well
            _loaderBoxSave.GetComponent<TweenAlpha>().PlayReverse();
            _loaderWheelSave.GetComponent<TweenAlpha>().PlayReverse();

        	Debug.Log("NO SAVED!");

        }
		//wait for 2 seconds
		yield return new WaitForSeconds(2f);
    

	}
	

	
}
