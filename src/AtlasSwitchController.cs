using UnityEngine;

public class AtlasSwitchController : MonoBehaviour
{
	private string countryName;
	
	public UIAtlas ReferenceAtlas;
	private UIAtlas ReplacementAtlas; // Our final replacement atlas
	private string CurrentCountry;
	private string AtlasName = "iOceanAR";

	// Use this for initialization
	void Awake ()
	{
		CurrentCountry = PlayerPrefs.GetString("CountryCode");
		// Folder and file use the language enum name, for example
		// GUI/iOceanAR_Text/French/iOceanAR_French.
		ReplacementAtlas = Resources.Load("GUI/iOceanAR_Text/" + Application.systemLanguage + "/" + AtlasName + "_" + Application.systemLanguage,typeof(UIAtlas)) as UIAtlas;
		// A found language atlas, else the English one, replaces ReferenceAtlas, which must be set
		// beforehand.
		if (ReplacementAtlas != null){
			ReferenceAtlas.replacement = ReplacementAtlas;
		}else{
			ReplacementAtlas = Resources.Load("GUI/iOceanAR_Text/English/" + AtlasName + "_English",typeof(UIAtlas)) as UIAtlas;
			ReferenceAtlas.replacement = ReplacementAtlas;
		}
	}
	
}
