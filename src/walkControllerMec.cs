/*
 * Moves a CharacterController from an NGUI joystick relative to the main camera, with smoothed
 * turning and speed, gravity and ground detection. Animation goes through an Animator assigned in
 * the inspector. While moving above speedTrigger, it feeds the joystick axes into "Speed" and
 * "Direction" parameters and repeats a walk sound whose pitch follows speed. OnPlayAnimation
 * pauses movement and holds a named bool parameter on for animationSpeed seconds.
 */
using System.Collections;
using UnityEngine;

[RequireComponent (typeof (CharacterController))]

public class walkControllerMec : MonoBehaviour {

	private float horizontalSpeed = 0.0F;
	private NGUIJoystick leftJoystick;
	public float verticalSpeed = 0.0F;
	private float moveSpeed;
	private bool grounded;
	public float speed = 3.0F;
	public float gravity = 20.0F;
	public float smoothSpeed = 10.0F;
	public float smoothDirection = 10.0F;
	private Vector3 moveDirection = Vector3.zero;
	private CharacterController controller;
	public float speedTrigger = 0.2f;
	public float currentSpeed;
	public float speedDivision = 1.5f;
	private GameObject Robot;
	private Vector3 velocity = Vector3.zero;
	
	public Animator animationController;

	
	//Sounds
	public AudioSource genericRoboticSound;

	public AudioSource walkSound;
	public bool isWalking = true;
	private bool isWalkAudioPlaying = true;
	public int stopped;
	public float walkAudioSynch;
	public float animationSpeed = 2.2f;

	void Awake(){
		moveDirection = transform.TransformDirection(Vector3.forward);
		// Uses the first NGUIJoystick found in the scene.
		leftJoystick = FindObjectOfType(typeof(NGUIJoystick)) as NGUIJoystick;
		controller = GetComponent <CharacterController>();
		Robot = gameObject.transform.GetChild (0).gameObject;

	}

	
	private Vector3 movement;
	private void UpdateSmoothedMovementDirection () {
		
		Transform cameraTransform = Camera.main.transform;
		
		// Forward vector relative to the camera along the x-z plane	
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		// Removing the vertical part keeps camera tilt from changing the walking speed or lifting
		// the character.
		forward.y = 0;
		forward = forward.normalized;
		
		// Right vector relative to the camera
		// Always orthogonal to the forward vector
		Vector3 right = new Vector3(forward.z, 0, -forward.x);
		
		
		// Target direction relative to the camera
		Vector3 targetDirection = leftJoystick.position.x * right + leftJoystick.position.y * forward;
		
		
		// Smoothly rotate towards the target direction
		if (targetDirection != Vector3.zero)
		{
			// Lerping then normalizing turns the heading gradually and keeps it unit length.
			moveDirection = Vector3.Lerp(moveDirection, targetDirection, smoothDirection * Time.deltaTime);
			
			moveDirection = moveDirection.normalized;
		}
		
		float curSmooth = smoothSpeed * Time.deltaTime;
		
		// Speed eases half as fast in the air.
		if (!grounded)
			curSmooth *= 0.5f;
		// Stick magnitude 0.5 with speed 3 targets 1.5, and releasing the stick eases moveSpeed
		// back toward 0.
		moveSpeed = Mathf.Lerp(moveSpeed, targetDirection.magnitude * speed, curSmooth);

	}
	
	void Update () {

		if (isWalking)
		{
			
			Vector3 horizontalVelocity = new Vector3(controller.velocity.x, 0.0f, controller.velocity.z);
			horizontalSpeed = horizontalVelocity.magnitude;
			currentSpeed = GetSpeed();
			
			// Below speedTrigger, no parameter is written, so the Animator keeps the last Speed
			// and Direction values.
			if (currentSpeed > speedTrigger) {

				// "Speed" receives the stick's x axis and "Direction" its y axis, as written.
				animationController.SetFloat("Speed", leftJoystick.position.x);
				animationController.SetFloat("Direction", leftJoystick.position.y);
				if(isWalkAudioPlaying)
				{	
					// Pitch is set once per sound cycle, so a moveSpeed of 10 plays the next cycle
					// at pitch 0.5.
					walkSound.pitch = currentSpeed/20f;
					StartCoroutine(playWalkAudio());
				}
			}
			
		
			
			// It is called again after Move, so smoothing advances twice per frame.
			UpdateSmoothedMovementDirection();
			
			
			// Apply gravity
			
			if (grounded)
				verticalSpeed = 0;
			
			// Apply gravity
			verticalSpeed -= gravity * Time.deltaTime;
			// Calculate actual motion
			movement = moveDirection * moveSpeed + new Vector3 (0, verticalSpeed, 0);
			movement *= Time.deltaTime;
			
			// Move the controller
			var hit = controller.Move(movement);
			// A hit below marks the character grounded, which resets vertical speed and restores
			// full-rate smoothing.
			grounded = (hit & CollisionFlags.CollidedBelow) != 0;
			
			transform.rotation = Quaternion.LookRotation(moveDirection);
			
			UpdateSmoothedMovementDirection();
			
			
			if (grounded)
				verticalSpeed = 0;

		}
	}
	
	public void OnPlayAnimation(string animation){
		// Clearing isWalking halts movement in Update until PlayAnimationRoutine sets it again.
		isWalking = false;
		genericRoboticSound.Play ();
		StartCoroutine (PlayAnimationRoutine (animation));
	}
	
	IEnumerator PlayAnimationRoutine(string animation){

		// The Animator must have a bool parameter with this name; it stays true for animationSpeed
		// seconds.
		animationController.SetBool(animation, true);
		yield return new WaitForSeconds(animationSpeed);
		animationController.SetBool(animation, false);
		genericRoboticSound.Play ();
		isWalking = true;
	}
	
	
	IEnumerator playWalkAudio ()
	{
		
		isWalkAudioPlaying = false;
		walkSound.Play ();
		// Each cycle lasts the clip length plus walkAudioSynch, and no new cycle begins until it
		// ends.
		yield return new WaitForSeconds (walkSound.clip.length + walkAudioSynch);
		walkSound.Stop ();
		isWalkAudioPlaying = true;
		
	}
	
	public float GetSpeed () {
		return moveSpeed;
	}
	
	private Vector3 GetDirection () {
		return moveDirection;
	}
}
