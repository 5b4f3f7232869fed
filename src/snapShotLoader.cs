/*
 * Loads Screenshot.png from the persistent data path into this UITexture when OnScreenShot is
 * sent. On success it slides in the share window and fades out the loader box and wheel. The
 * loader objects are found by tag in Awake, and the texture and window tween are found in Start.
 */
using System.Collections;
using UnityEngine;

public class snapShotLoader : MonoBehaviour {

	public GameObject backShareTween;

	private string url;
	private UITexture snapShotTexture;
	private TweenPosition window;

	private GameObject _loaderBox;
	private GameObject _loaderWheel;

	void Awake(){
		_loaderBox = GameObject.FindGameObjectWithTag ("LoaderBox");
		_loaderWheel = GameObject.FindGameObjectWithTag ("LoaderWheel");
	}

	void Start () {
		snapShotTexture = gameObject.GetComponent<UITexture> ();
		window = backShareTween.GetComponent<TweenPosition> ();
	}
	
	IEnumerator OnScreenShot() {

		yield return new WaitForEndOfFrame();

		// The file URL scheme lets WWW read the local screenshot.
		url = "file://"+Application.persistentDataPath + "/Screenshot.png";

		// The half-second pause gives the file write time to finish before it is read.
		yield return new WaitForSeconds(0.5f);

		WWW www = new WWW(url);

		yield return www;
		
		if(!string.IsNullOrEmpty(www.error)){
			Debug.Log (www.error + " texture not loaded");
			// A failed load starts the coroutine again, so it keeps retrying every half second
			// until the file loads.
			StartCoroutine(OnScreenShot());
		}else{
			
			yield return new WaitForEndOfFrame();
			
			snapShotTexture.mainTexture =  www.texture;

			yield return new WaitForEndOfFrame();

			window.enabled = true;

			yield return new WaitForEndOfFrame();
			
			// Plays the window tween forward after enabling it.
			window.Play (true);

			_loaderBox.GetComponent<TweenAlpha>().PlayReverse();
			_loaderWheel.GetComponent<TweenAlpha>().PlayReverse();
			
			Debug.Log ("texture added");
		}

		
		
	}
}
