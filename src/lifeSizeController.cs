/*
 * OnSize toggles a model between two scales. Each frame the model's scale eases toward plus or
 * minus, and the button that reverses the change is shown. The same toggle retunes the
 * walkController found on robotController. The small state copies this component's walk values
 * across unchanged. The big state multiplies most of them by plus.x, so movement speed and
 * animation thresholds grow with the model. Awake must find that walkController before OnSize is
 * first called.
 */
using System.Collections;
using UnityEngine;

public class lifeSizeController : MonoBehaviour {

	private bool isZoom = false;

	public Vector3 plus;
	public Vector3 minus;
	private bool isRunning;
	public float speed;

	public GameObject plusButton;
	public GameObject minusButton;
	public GameObject currentObject;

	private bool isBig;

	public float verticalSpeed;
	public GameObject robotController;
	private walkController robotWalkController;


	public float walkSpeed = 40f;
	public float gravity = 40f;
	public float smoothSpeed = 15.9f;
	public float smoothDirection = 2.2f;
	public float speedTrigger = 30f;
	public float speedDivision = 36.4f;


	void Awake(){
		robotWalkController = robotController.GetComponent<walkController> ();
	}
	
	void Start()
	{
		Prime31.EtceteraAndroid.hideProgressDialog();
	}
	
	void Update(){

		if (isZoom) {

			// Only the x component of the scale decides whether easing continues; it keeps going
			// every frame until x reaches the target.
			if (currentObject.transform.localScale.x < plus.x) {
				StartCoroutine(PlusRoutine());
				plusButton.SetActive(false);
				minusButton.SetActive(true);
			}

		} else {

			if (currentObject.transform.localScale.x > minus.x) {
				StartCoroutine(MinusRoutine());
				plusButton.SetActive(true);
				minusButton.SetActive(false);
			}
		}

		if (currentObject.transform.localScale.y > 33) {

			if(!isBig){
				isBig = true;
			}
			
		} else {
			isBig = false;
		}

	}

	/// <summary>
	/// Flips isZoom and applies the matching walk settings at once, while Update eases the scale
	/// over the following frames.
	/// </summary>
	public void OnSize(){

		if (isZoom) {
			isZoom = false;
			smallSettings();
		} else {
			isZoom = true;
			bigSettings();
		}
	}




	IEnumerator PlusRoutine(){
		// Slerp by deltaTime*speed closes a fraction of the remaining gap each frame; with speed 2
		// at 60 fps that is about 3% per frame.
		currentObject.transform.localScale = Vector3.Slerp(currentObject.transform.localScale, plus, Time.deltaTime*speed);
		yield return new WaitForSeconds(4);
	}

	IEnumerator MinusRoutine(){
		currentObject.transform.localScale = Vector3.Slerp(currentObject.transform.localScale, minus, Time.deltaTime*speed);
		yield return new WaitForSeconds(4);
	}

	private void smallSettings(){
		// Plain values restore the walk tuning for the small model.
		robotWalkController.speed = walkSpeed;
		robotWalkController.gravity = gravity;
		robotWalkController.smoothSpeed = smoothSpeed;
		robotWalkController.smoothDirection = smoothDirection;
		robotWalkController.verticalSpeed = verticalSpeed;

		robotWalkController.speedTrigger = speedTrigger;
		robotWalkController.speedDivision = speedDivision;
	}

	private void bigSettings(){
		// With plus.x of 3 and the default walkSpeed of 40, the robot's speed becomes 120;
		// verticalSpeed is copied unscaled.
		robotWalkController.speed = walkSpeed*plus.x;
		robotWalkController.gravity = gravity*plus.x;
		robotWalkController.smoothSpeed = smoothSpeed*plus.x;
		robotWalkController.smoothDirection = smoothDirection*plus.x;
		robotWalkController.verticalSpeed = verticalSpeed;

		robotWalkController.speedTrigger = speedTrigger*plus.x;
		robotWalkController.speedDivision = speedDivision*plus.x;
	}
}
