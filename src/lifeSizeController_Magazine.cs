/*
 * A model is switched between two sizes by OnSize, and Update eases its scale each frame toward
 * plus or minus while showing the opposite button. Each switch also rewrites the tuning of the
 * walkController on robotController. The small size uses this component's values as they are. The
 * large size multiplies speed, gravity, smoothing and the animation thresholds by plus.x, and
 * passes verticalSpeed through unchanged. The walkController is looked up in Awake, so it must
 * exist on robotController before any switch.
 */
using System.Collections;
using UnityEngine;

public class lifeSizeController_Magazine : MonoBehaviour {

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

	public float walkSpeed = 65f;
	public float gravity = 40f;
	public float smoothSpeed = 15.9f;
	public float smoothDirection = 2.2f;
	public float speedTrigger = 30f;
	public float speedDivision = 52f;


	void Awake(){
		robotWalkController = robotController.GetComponent<walkController> ();
	}
	
	void Start()
	{
		Prime31.EtceteraAndroid.hideProgressDialog();
	}
	
	void Update(){
		
		if (isZoom) {
			
			// Only the x component is compared, so easing stops once x reaches the target.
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
	/// Tuning changes immediately on each call, while the scale catches up over later frames.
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
		// Each frame moves the scale a deltaTime*speed fraction of the way to plus; with speed 1
		// at 30 fps that is about 3% of the remaining gap.
		currentObject.transform.localScale = Vector3.Slerp(currentObject.transform.localScale, plus, Time.deltaTime*speed);
		yield return new WaitForSeconds(4);
	}
	
	IEnumerator MinusRoutine(){
		currentObject.transform.localScale = Vector3.Slerp(currentObject.transform.localScale, minus, Time.deltaTime*speed);
		yield return new WaitForSeconds(4);
	}
	
	private void smallSettings(){
		// walkSpeed defaults to 65 and speedDivision to 52 here, so small-state walking and
		// walk-clip timing use those values.
		robotWalkController.speed = walkSpeed;
		robotWalkController.gravity = gravity;
		robotWalkController.smoothSpeed = smoothSpeed;
		robotWalkController.smoothDirection = smoothDirection;
		robotWalkController.verticalSpeed = verticalSpeed;
		
		robotWalkController.speedTrigger = speedTrigger;
		robotWalkController.speedDivision = speedDivision;
	}
	
	private void bigSettings(){
		// With plus.x of 2, the robot's speed becomes 130 and speedDivision becomes 104, so the
		// walk clip plays at the same rate for twice the ground speed.
		robotWalkController.speed = walkSpeed*plus.x;
		robotWalkController.gravity = gravity*plus.x;
		robotWalkController.smoothSpeed = smoothSpeed*plus.x;
		robotWalkController.smoothDirection = smoothDirection*plus.x;
		robotWalkController.verticalSpeed = verticalSpeed;
		
		robotWalkController.speedTrigger = speedTrigger*plus.x;
		robotWalkController.speedDivision = speedDivision*plus.x;
	}
}
