/*
 * Fades in the loader box and wheel, then starts loading nextScene in the background. Both objects
 * are found by tag in Awake, so each tag must exist in the scene before Start runs.
 */
using UnityEngine;

public class sceneLoader : MonoBehaviour {

	public string nextScene;
	private string activityText;
	private string waitText;
	private string currentCountry;

	private GameObject _loaderBox;
	private GameObject _loaderWheel;

	void Awake(){
		waitText = PlayerPrefs.GetString ("wait");
		activityText = PlayerPrefs.GetString ("activity");
		_loaderBox = GameObject.FindGameObjectWithTag ("LoaderBox");
		_loaderWheel = GameObject.FindGameObjectWithTag ("LoaderWheel");

	}

	void Start () {

		_loaderBox.GetComponent<TweenAlpha>().PlayForward();
		_loaderWheel.GetComponent<TweenAlpha>().PlayForward();

				// Load the first level in background
				Application.LoadLevelAsync (nextScene);
	}
}
