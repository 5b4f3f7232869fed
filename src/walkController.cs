/*
 * Moves a CharacterController from an NGUI joystick relative to the main camera, with smoothed
 * turning and speed, gravity and ground detection. Walk and idle clips play through a legacy
 * Animation under the first child. The walk clip's rate follows the controller's horizontal speed
 * divided by speedDivision, and the walk sound repeats in clip-length cycles. OnPlayAnimation
 * pauses movement while a named clip plays for animationSpeed seconds. Its public tuning fields
 * are rewritten at runtime by lifeSizeController.
 */
using System.Collections;
using UnityEngine;

[RequireComponent (typeof (CharacterController))]

public class walkController : MonoBehaviour {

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
	
	private Animation animationController;

	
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
		// Child 0 must exist and hold an Animation containing "walk", "idle" and any clip named in
		// OnPlayAnimation.
		Robot = gameObject.transform.GetChild (0).gameObject;
		animationController = Robot.GetComponentInChildren<Animation>();

	}


	
	private Vector3 movement;
	private void UpdateSmoothedMovementDirection () {
		
		Transform cameraTransform = Camera.main.transform;
		
		// Forward vector relative to the camera along the x-z plane	
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		// Removing the vertical part stops a tilted camera from slowing movement or pushing it up
		// or down.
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
			// Lerping then normalizing turns the heading gradually while keeping it unit length.
			moveDirection = Vector3.Lerp(moveDirection, targetDirection, smoothDirection * Time.deltaTime);
			
			moveDirection = moveDirection.normalized;
		}
		
		float curSmooth = smoothSpeed * Time.deltaTime;
		
		// While airborne, speed changes half as fast.
		if (!grounded)
			curSmooth *= 0.5f;
		// Full stick deflection (magnitude 1) with speed 3 targets 3; a released stick eases
		// moveSpeed back to 0 while moveDirection keeps its last heading.
		moveSpeed = Mathf.Lerp(moveSpeed, targetDirection.magnitude * speed, curSmooth);

	}
	
	void Update () {

		if (isWalking)
		{
			
			Vector3 horizontalVelocity = new Vector3(controller.velocity.x, 0.0f, controller.velocity.z);
			horizontalSpeed = horizontalVelocity.magnitude;
			currentSpeed = GetSpeed();
			
			// currentSpeed is the smoothed moveSpeed, while horizontalSpeed from the controller
			// sets the clip rate: 3 units per second over speedDivision 1.5 plays walk at double
			// speed.
			if (currentSpeed > speedTrigger) {
				animationController["walk"].wrapMode = WrapMode.Loop;
				animationController["walk"].speed = horizontalSpeed / speedDivision;
				animationController.CrossFade("walk", 0.5F);
				// A new sound cycle starts only when this flag is true, and playWalkAudio clears
				// it for the cycle's length.
				if(isWalkAudioPlaying)
				{
					StartCoroutine(playWalkAudio());
				}
			}else{
				
				
				animationController["idle"].wrapMode = WrapMode.Loop;
				animationController.CrossFade("idle", 1.4F);
				
			}

			
			// This runs again after Move, so the smoothing advances twice per frame.
			UpdateSmoothedMovementDirection();
			
			
			// Apply gravity
			
			if (grounded)
				verticalSpeed = 0;
			
			// Apply gravity
			verticalSpeed -= gravity * Time.deltaTime;
			// Calculate actual motion
			movement = moveDirection * moveSpeed + new Vector3 (0, verticalSpeed, 0);
			// Scales the combined per-second velocity down to this frame's distance.
			movement *= Time.deltaTime;
			
			// Move the controller
			var hit = controller.Move(movement);
			// CollidedBelow counts as standing on ground for the next frame's gravity and
			// smoothing.
			grounded = (hit & CollisionFlags.CollidedBelow) != 0;
			
			transform.rotation = Quaternion.LookRotation(moveDirection);
			
			UpdateSmoothedMovementDirection();
			
			
			// Zeroing here keeps gravity from building up while the robot stands on ground.
			if (grounded)
				verticalSpeed = 0;

		}
	}
	
	public void OnPlayAnimation(string animation){
		// Clearing isWalking halts movement and walk or idle blending in Update until
		// PlayAnimationRoutine sets it again.
		isWalking = false;
		genericRoboticSound.Play ();
		StartCoroutine (PlayAnimationRoutine (animation));
	}
	
	IEnumerator PlayAnimationRoutine(string animation){
		
		// The named clip plays at 0.8 speed for animationSpeed seconds, whatever the clip's own
		// length.
		animationController [animation].speed = 0.8f;
		animationController.CrossFade (animation, 0.5F);
		yield return new WaitForSeconds(animationSpeed);
		genericRoboticSound.Play ();
		isWalking = true;
	}
	
	
	IEnumerator playWalkAudio ()
	{
		
		isWalkAudioPlaying = false;
		walkSound.Play ();
		// walkAudioSynch lengthens each cycle past the clip's end, or shortens it when negative.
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
