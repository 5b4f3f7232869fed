using UnityEngine;

/// <summary>
/// Picks the instruction texture named after this GameObject. It tries language and country, then
/// language only, then English/GB.
/// </summary>
public class InstructionsLocalizer : MonoBehaviour {

	private UITexture container;
	private Texture currentInstructions;
	private string currentCountry;
	void Awake()
	{
		container = GetComponent<UITexture>();
		if(PlayerPrefs.HasKey("CountryCode")){
			currentCountry = PlayerPrefs.GetString("CountryCode");
		}else {
			// Unlike the text loader, a missing country falls back to GB, so the first lookup can
			// already match English/GB.
			currentCountry = "GB";
		}
	}
	
	void Start () 
	{
		//Loading the current Language  instructions  with the current country from the PlayerPrefs.
		currentInstructions = Resources.Load("Instructions/" + Application.systemLanguage + "/" + currentCountry + "/" + gameObject.name) as Texture;
		//if the current Instructions are not null and we have a mathing language and coutry we simply replace the current image with the matching image
		if(currentInstructions != null){
			
			container.mainTexture = currentInstructions;
		}
	else{
			//otherwise we try to load the current language instructions only.
			currentInstructions = Resources.Load("Instructions/" + Application.systemLanguage + "/" + gameObject.name) as Texture;
			if(currentInstructions != null)
			{
				container.mainTexture = currentInstructions;
			}else{

		//finaly if all fails we just fallback on english image.
		if( currentInstructions != null)
				{
				container.mainTexture = currentInstructions;
				}
				else{
					// If this image is missing too, the texture is set to null.
					currentInstructions =  Resources.Load("Instructions/English/GB/" + gameObject.name) as Texture;
					container.mainTexture = currentInstructions;
			}
		}
		}

	}

}
