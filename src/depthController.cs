/*
 * Moves this object up and down in a fixed-rate loop driven by the vertical axis of a joystick.
 * Raising it brightens two lights and the scene's ambient light, and sinking it dims them. The
 * height becomes a depth reading shown on a text mesh. Inside any of several narrow depth bands,
 * the pin turns red, the sonar object shows, a localized creature-name texture fades in and a
 * found sound plays. Outside every band those cues are cleared, so the next band can trigger them
 * again.
 */
using System.Collections;
using UnityEngine;

public class depthController : MonoBehaviour {

	public NGUIJoystick leftJoystick;
	public float depth;
	public float topLimit;
	public float bottomLimit;
	public float currentDepth;
	public TextMesh depthOMeter;
	/// <summary>
	/// Elements 0 and 1 are changed every step, so the array needs at least two lights.
	/// </summary>
	public Light[] Light;
	public UISprite pin;
	public AudioSource foundSound;
	private bool isPlaying =false;
	public GameObject sonar;
	public UITexture names;
	public TweenAlpha namesAlpha;
	/// <summary>
	/// This class clears it only outside every band, so each band loads its name texture once per
	/// visit instead of every step.
	/// </summary>
	public bool isDisplaying;
	private string currentCountry;


void Awake(){
		currentCountry = PlayerPrefs.GetString ("CountryCode");
	}

	/// <summary>
	/// Reset every step from currentDepth, so the value chosen here takes effect on the following
	/// step.
	/// </summary>
	private float depthSpeed = 0.3f;

	private void FixedUpdate(){
		if (leftJoystick.position.y > 0) {
			// The height grows only while it is below topLimit, so it can pass the limit by at
			// most one step.
			if (depth < topLimit) {
					depth += depthSpeed;
					Light [0].intensity += 0.004f;
					Light [1].intensity += 0.004f;
					RenderSettings.ambientIntensity += 0.001f;
			} 
		} else if (leftJoystick.position.y < 0) {
			if (depth > bottomLimit) {
					depth -= depthSpeed;
					Light [0].intensity -= 0.004f;
					Light [1].intensity -= 0.004f;
					RenderSettings.ambientIntensity -= 0.001f;
			}
		} 

		transform.position = new Vector3 (transform.position.x, depth, transform.position.z);
		// Height goes negative when sinking, so the reading is positive: a height of -15 gives 30,
		// inside the first band.
		currentDepth = -depth*2;
		depthOMeter.text = Mathf.Round(currentDepth).ToString();

		// At a reading of 159 one step changes the reading by 0.2; from 160 on it changes by 1.2
		// per step.
		if(currentDepth < 160){
			depthSpeed = 0.1f;
		}else{
			depthSpeed = 0.6f;
		}

		// Bands are open at both ends, so a reading of exactly 25 or 35 counts as outside.
		if(currentDepth > 25 && currentDepth < 35){
			pin.color = Color.red;
			sonar.SetActive(true);

			if(!isDisplaying){
				OnCreatureName("GreatWhiteShark");
			}

			// isPlaying stays true until creatureFound finishes, so the sound is not restarted on
			// every fixed step inside a band.
			if(!isPlaying){
				StartCoroutine(creatureFound());
			}

		}else if(currentDepth > 50 && currentDepth < 60){
			pin.color = Color.red;
			sonar.SetActive(true);

			if(!isDisplaying){
				OnCreatureName("WhaleShark");
			}

			if(!isPlaying){
				StartCoroutine(creatureFound());
			}

		}else if(currentDepth > 100 && currentDepth < 110){
			pin.color = Color.red;
			sonar.SetActive(true);

			if(!isDisplaying){
				OnCreatureName("KillerWhale");
			}

			if(!isPlaying){
				StartCoroutine(creatureFound());
			}

		}else if(currentDepth > 150 && currentDepth < 160){
			pin.color = Color.red;
			sonar.SetActive(true);

			if(!isDisplaying){
				OnCreatureName("MantaRay");
			}

			if(!isPlaying){
				StartCoroutine(creatureFound());
			}

		}else if(currentDepth > 200 && currentDepth < 210){
			pin.color = Color.red;
			sonar.SetActive(true);

			if(!isDisplaying){
				OnCreatureName("OarFish");
			}

			if(!isPlaying){
				StartCoroutine(creatureFound());
			}

		}else if(currentDepth > 400 && currentDepth < 410){
			pin.color = Color.red;
			sonar.SetActive(true);

			if(!isDisplaying){
				OnCreatureName("BlueWhale");
			}

			if(!isPlaying){
				StartCoroutine(creatureFound());
			}

		}else if(currentDepth > 800 && currentDepth < 810){
			pin.color = Color.red;
			sonar.SetActive(true);

			if(!isDisplaying){
				OnCreatureName("SpermWhale");
			}

			if(!isPlaying){
				StartCoroutine(creatureFound());
			}

		}else{
			isDisplaying = false;
			pin.color = Color.black;
			sonar.SetActive(false);
			names.mainTexture = null;
			StopCoroutine(creatureFound());
		}
	}


	
	IEnumerator creatureFound(){
		isPlaying = true;
		foundSound.Play ();
		// Keeps isPlaying set for the clip length plus 0.4 seconds.
		yield return new WaitForSeconds (foundSound.clip.length + 0.4f);
		isPlaying = false;
	}

	private void OnCreatureName(string name){
		isDisplaying = true;
		// Tries a texture named after the creature and the device language, for example
		// "Text/CreaturesNames/WhaleShark_French", then falls back to the English one.
		names.mainTexture = Resources.Load ("Text/CreaturesNames/"+name+"_"+Application.systemLanguage) as Texture;
		if (names.mainTexture == null) {
			names.mainTexture = Resources.Load ("Text/CreaturesNames/"+name+"_English") as Texture;
		}

		// Rewinding before playing makes the name fade in again for each new band.
		namesAlpha.ResetToBeginning ();
		namesAlpha.PlayForward ();
	}
}
