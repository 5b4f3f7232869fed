/*
 * Each frame sizes, fades and enables this NGUI sprite by its distance from the object named
 * "Camera", so it becomes larger, more opaque and clickable near that point, and pings once on
 * arrival.
 */
using UnityEngine;

public class magicScaler : MonoBehaviour {

	private bool isCentered;
	private Transform centerScene;
	public AudioClip pingSound;
	private float mainDistance;
	private UIButtonColor restoredButton;
	private UISprite mainSprite;

	// Use this for initialization
	void Awake () {
		gameObject.AddComponent<AudioSource>();
		centerScene = GameObject.Find("Camera").transform;
		restoredButton = gameObject.GetComponent <UIButtonColor>();
		mainSprite = gameObject.GetComponent <UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		mainDistance = Vector3.Distance(gameObject.transform.position, centerScene.position);
		// Distance is scaled by 1.5 and clamped to 1–4, so the scale runs from 0.9 up close down
		// to 0.225 beyond about 2.67 units.
		float clampedDistance = Mathf.Clamp(mainDistance*1.5f, 1.0f, 4.0f);
		// Alpha falls linearly from 1 at the center to 0 at 1.8 units.
		mainSprite.alpha = 1-(mainDistance/1.8f);

		gameObject.transform.localScale = new Vector3(0.9f/clampedDistance, 0.9f/clampedDistance, 0.9f/clampedDistance) ;

		// Entering below 0.18 and re-arming only above 0.3 keeps the ping from repeating while the
		// sprite hovers near the center.
		if(mainDistance < 0.18f && !isCentered){
			isCentered = true;
			GetComponent < AudioSource >().PlayOneShot(pingSound);
		}

		if(mainDistance > 0.3f){
			isCentered = false;
		}

		if(mainDistance < 0.1f && mainDistance > -0.1f){
			gameObject.GetComponent<Collider>().enabled = true;
		}else{
			gameObject.GetComponent<Collider>().enabled = false;
			// Returns the button color to Normal whenever the collider is off.
			restoredButton.state = UIButtonColor.State.Normal;
		}

	}
}
