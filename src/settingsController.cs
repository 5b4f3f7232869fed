/*
 * Handles a settings panel's buttons: returning home through a fade, reloading the current level,
 * taking a screenshot, emailing it and saving it to the gallery. Screenshots are written to
 * Screenshot.png under the persistent data path, so OnSnapShotSender must run before the email or
 * save buttons have a file to use. Awake finds the fader and loader objects by tag, and Start
 * reads the dialog texts from PlayerPrefs. The two loader tweens show the loader while a capture
 * or save runs.
 */
using System.Collections;
using UnityEngine;

public class settingsController : MonoBehaviour {

	private TweenAlpha fader;
	private string sceneName;
	private GameObject myImage;


	private Camera UICamera;
	public string emailMessage;
	private WWW www;
	private string filename;
	private string externalStorageDirectory;
	private string errorText;
	private string dismissText;
	private string attentionText;
	private string currentCountry;
	private string activityText;
	private string waitText;
	private string emailText;
	private string currentApp = "iOceanAR";
	public bool isFadeReverse;

	private GameObject _loaderBox;
	private GameObject _loaderWheel;

	void Awake(){
		fader = GameObject.FindGameObjectWithTag ("fader").GetComponent<TweenAlpha> ();
		_loaderBox = GameObject.FindGameObjectWithTag ("LoaderBox");
		_loaderWheel = GameObject.FindGameObjectWithTag ("LoaderWheel");
	}

	void Start () {

		externalStorageDirectory = PlayerPrefs.GetString("AndroidPath");
		UICamera = GameObject.FindGameObjectWithTag ("NGUICamera").GetComponent<Camera>();
		myImage = GameObject.FindGameObjectWithTag ("snapshot");
		dismissText = PlayerPrefs.GetString ("dismiss");
		errorText = PlayerPrefs.GetString ("error");
		attentionText = PlayerPrefs.GetString ("attention");
		waitText = PlayerPrefs.GetString ("wait");
		activityText = PlayerPrefs.GetString ("activity");
		emailText = PlayerPrefs.GetString ("email");
	}
	
	public void OnHome(){

			OnFade ();
	}

	private void OnFade(){

				// isFadeReverse selects the fade direction, and in both directions OnLoadHome
				// follows when the tween ends.
				if (!isFadeReverse) {
						fader.PlayForward ();
				} else {
						fader.PlayReverse ();
				}

				// NGUI calls this method by name on eventReceiver, so renaming OnLoadHome would
				// stop the return to the menu.
				fader.callWhenFinished = "OnLoadHome";
				fader.eventReceiver = gameObject;
	}
	
	private void OnLoadHome(){
		Application.LoadLevel("MainMenu_Android");
	}
	
	public void OnReset(){
		// Reloading by name rebuilds every object in the current level.
		Application.LoadLevel (Application.loadedLevelName);
	}

	public void  OnEmail() {
		StartCoroutine (OnEmailClicked ());

	}

	public void OnDisk(){
		StartCoroutine (OnDiskClicked ());
	}

	public void  OnSnapShotSender() {

		StartCoroutine (OnSnapShot ());
	}
	
	IEnumerator OnEmailClicked() {

		string DocumentsPath = Application.persistentDataPath;

		yield return new WaitForSeconds(0.1f);
		// Opens the platform mail composer with the most recently saved screenshot attached.
		Prime31.EtceteraAndroid.showEmailComposer(string.Empty, currentApp, emailText, true, DocumentsPath+"/Screenshot.png");
	}

	IEnumerator OnDiskClicked() {

		yield return new WaitForSeconds(1);
		Prime31.EtceteraAndroid.showProgressDialog(activityText, waitText);
		_loaderBox.GetComponent<TweenAlpha>().PlayForward();
		_loaderWheel.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(1);
		string imagePath =  Application.persistentDataPath+"/Screenshot.png";
		// The pattern gives day-month-year and hours.minutes.seconds, with seconds not
		// zero-padded.
		filename = string.Format("{0}_{1:dd-MM-yy_HH.mm.s}.png", "iOceanAR", System.DateTime.Now);
		yield return new WaitForEndOfFrame();
		// The dialog hides and the loader fades out either way. Only a failed save shows the alert.
		if (Prime31.EtceteraAndroid.saveImageToGallery(imagePath, filename)) {
			Prime31.EtceteraAndroid.hideProgressDialog();
			_loaderBox.GetComponent<TweenAlpha>().PlayReverse();
			_loaderWheel.GetComponent<TweenAlpha>().PlayReverse();
		} else {
			Prime31.EtceteraAndroid.hideProgressDialog();
			Prime31.EtceteraAndroid.showAlert(attentionText, errorText, dismissText);
			_loaderBox.GetComponent<TweenAlpha>().PlayReverse();
			_loaderWheel.GetComponent<TweenAlpha>().PlayReverse();
		}
	}

	IEnumerator OnSnapShot(){
		
		_loaderBox.GetComponent<TweenAlpha>().PlayForward();
		_loaderWheel.GetComponent<TweenAlpha>().PlayForward();
		
		if(UICamera != null){

			// Turning off the NGUI camera keeps the interface out of the captured frame.
			UICamera.enabled = false;
			
			// Removing the old file means the saved image comes from this capture.
			if(System.IO.File.Exists(Application.persistentDataPath+"/Screenshot.png")){
				System.IO.File.Delete(Application.persistentDataPath+"/Screenshot.png");
			}

			// ReadPixels needs the frame fully rendered, which WaitForEndOfFrame provides.
			yield return new WaitForEndOfFrame();

			Texture2D tex = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
			tex.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);
			tex.Apply();

			yield return new WaitForEndOfFrame();

			byte[] bytes = tex.EncodeToPNG();

			// The texture is no longer needed once encoded to PNG bytes.
			Destroy(tex);

			System.IO.File.WriteAllBytes(Application.persistentDataPath+"/Screenshot.png", bytes);
				
			yield return new WaitForEndOfFrame();

			UICamera.enabled = true;

			yield return new WaitForEndOfFrame();
			
			// SendMessage invokes OnScreenShot on any component of the tagged snapshot object so
			// it can show the new file.
			myImage.SendMessage("OnScreenShot");
		}

		

	}

}
