/*
 * Fills the circle sprite over time; once it is full, plays the logo tweens and fader forward each
 * frame, and OnLoad loads nextScene asynchronously.
 */
using UnityEngine;

public class logoController : MonoBehaviour {

	public UISprite circle;
	public float speed;

	public TweenAlpha D;
	public TweenAlpha m;
	public TweenAlpha telriNo;
	public TweenScale telriNoScale;
	
	public TweenAlpha fader;
	
	public string nextScene;
	// Update is called once per frame
	void Update () {

		if( circle.fillAmount < 1){
			// Time.time counts from game start, so with speed 2 the fill reaches 1 at 5 seconds.
			circle.fillAmount = Time.time * speed /10;
		}else{
			D.PlayForward();
			m.PlayForward();
			telriNo.PlayForward();
			telriNoScale.PlayForward();

			fader.PlayForward();
		}
	}
	
	public void OnLoad()
	{
		Application.LoadLevelAsync(nextScene);
	}
}
