/*
 * Plays the alpha tweens of the objects tagged LoaderBox and LoaderWheel in reverse at start.
 */
using UnityEngine;

public class hideActivity : MonoBehaviour {

	private GameObject _loaderBox;
	private GameObject _loaderWheel;

	/// <summary>
	/// Found in Awake, before Start uses them.
	/// </summary>
	void Awake () {
		_loaderBox = GameObject.FindGameObjectWithTag("LoaderBox");
		_loaderWheel = GameObject.FindGameObjectWithTag("LoaderWheel");
	}
	
	// Use this for initialization
	void Start () {
		_loaderBox.GetComponent<TweenAlpha>().PlayReverse();
		_loaderWheel.GetComponent<TweenAlpha>().PlayReverse();
		
	}
}
