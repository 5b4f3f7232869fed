/*
 * For each entry in MyList, loads a text resource by system language and stored country and saves
 * its text in PlayerPrefs under the entry's word, then loads ARCameraScene. Awake runs before
 * Start, so currentCountry is already set when the loop builds paths.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class LanguageManager : MonoBehaviour {

	
	[System.Serializable]
	public class ClassList
	{
		public string word;
		public int[] AnIntArray = new int[0];
	}
	
	public List<ClassList> MyList = new List<ClassList>(1);

	private string currentCountry;

	
	private void AddNew()
	{
		MyList.Add(new ClassList());
		
	}
	private void Remove(int index)
	{
		
		MyList.RemoveAt(index);
		
	}

	void Awake()
	{
		if(PlayerPrefs.HasKey("CountryCode")){
			currentCountry = PlayerPrefs.GetString("CountryCode");
		}else {
			// With no stored country, the first lookup becomes Text/<language>/Default/<word>, the
			// same path as the second fallback.
			currentCountry = "Default";
		}
	}

	void Start () 
	{
	

		TextAsset _tempValue;
		string _loadString;


	foreach (ClassList temp in MyList) 
	{

			// With language French, country MY and word dismiss, the lookups are
			// Text/French/MY/dismiss, then Text/French/Default/dismiss, then
			// Text/English/Default/dismiss.
			_tempValue = Resources.Load("Text/" + Application.systemLanguage + "/"   + currentCountry + "/"  +  temp.word) as TextAsset;


		if(_tempValue != null)
		{

				_loadString = _tempValue.text;
			
			   PlayerPrefs.SetString(temp.word , _loadString);

				Debug.Log(_loadString);
		}

			else
			{
				_tempValue = Resources.Load("Text/" + Application.systemLanguage + "/" + "Default/"  +  temp.word) as TextAsset;
				if (_tempValue !=null)
				{
					_loadString = _tempValue.text;
			
					PlayerPrefs.SetString(temp.word , _loadString);
					
					Debug.Log(_loadString);
				}
				else
				{
					_tempValue = Resources.Load("Text/English/Default/" + temp.word) as TextAsset;
					  _loadString =  _tempValue.text;

					PlayerPrefs.SetString(temp.word , _loadString);
				
					Debug.Log(_loadString);
				}
			}


	}


		
            Application.LoadLevel("ARCameraScene");
        
	

	}

}
