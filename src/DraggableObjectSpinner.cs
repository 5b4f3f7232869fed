using UnityEngine;
using System.Collections;

//Spins an object with touch control (it was built for freeroll) with options to freespin - higher friction lets the object spin longer

public class DraggableObjectSpinner : MonoBehaviour
{
	public Camera renderingCamera;
	
	private Vector2 previousTouchPosition;
	private Vector2 velocity;
	private int fingerID;
	
	public float friction = 0.85f;
    public Vector2 dragMultiplier = new Vector2(0.45f,0.45f);
    private float velocityMultiplier = 0.5f;
	
	private Touch activeTouch;
	private bool touchFound;
	
	//stores the current touch while exactly one finger is on screen
	void Update()
	{
		if(Input.touchCount==1)
		{
			activeTouch = Input.GetTouch(0);
		}
	}
	
	void Awake()
	{
		//error if no collider found
		if (GetComponent<Collider>()==null)
		{
			Debug.LogError("Touch Spinner ERROR: Touch Spinner requires a collider on the object!");
			return;
		}
		
		//replaces blank rendering camera with main camera as default
		if (renderingCamera==null)
		{
			renderingCamera=Camera.main;
		}
		
		StartCoroutine("LookForTouch");
	}
	
	//checks every touch in touches for one that is both beginning its life and is inside the objects collider
	IEnumerator LookForTouch()
	{
		bool running = true;
		
		while (running)
		{
			foreach(Touch touch in Input.touches)
			{
				if(touch.phase == TouchPhase.Began)
				{
					RaycastHit hit;
					Ray ray = renderingCamera.ScreenPointToRay(touch.position);
					
					// Only a new touch whose ray hits this object's own collider within 500 units
					// starts a drag.
					if (Physics.Raycast(ray, out hit, 500f) && hit.collider == GetComponent<Collider>())
					{
						fingerID=touch.fingerId;
						running = false;
						break;
					}
				}
			}		
			yield return null;
		}
		StartCoroutine("DragRotation");
	}
	
	//rotates the object based on the movement of the finger
	IEnumerator DragRotation()
	{
		// A new grab halts any remaining spin; the string name must match the one given to
		// StartCoroutine.
		StopCoroutine("FreeSpin");

		bool running = true;

		while (running)
		{
			// activeTouch updates only while exactly one finger is down; otherwise the last
			// one-finger state is reused.
			if(activeTouch.phase == TouchPhase.Canceled || activeTouch.phase == TouchPhase.Ended)
			{
				running=false;
			}
			else
			{
				transform.Rotate(new Vector3(activeTouch.deltaPosition.y * dragMultiplier.x, activeTouch.deltaPosition.x * (dragMultiplier.y * -1), 0), Space.World);
				
				// Axes swap here: a 20 pixel move left sets velocity.y to 10.
				velocity.y = (previousTouchPosition.x - activeTouch.position.x) * velocityMultiplier;
				velocity.x = (previousTouchPosition.y - activeTouch.position.y) * velocityMultiplier;

				previousTouchPosition=activeTouch.position;
				
				yield return null;
			}
		}
		
		StartCoroutine("FreeSpin");
		StartCoroutine("LookForTouch");
	}
	
	//spins the object after the finger is removed
	IEnumerator FreeSpin()
	{
		bool running = true;
		
		while (running)
		{
			// Starting from 10 this gives 8.5, then 7.2; a friction of 1 or more never ends the
			// spin.
			velocity*=friction;
			
			transform.Rotate(new Vector3(-velocity.x,velocity.y, 0), Space.World);
			
			// Vector2 equality is approximate, so the spin ends once velocity is near zero.
			if(velocity==Vector2.zero)
			{
				running=false;
			}
			yield return null;
		}
		
	}
}
