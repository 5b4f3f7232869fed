/*
 * Scrolls this renderer's main texture offset at speedX and speedY units per second, measured from
 * scene start time.
 */
using UnityEngine;

public class plankton : MonoBehaviour {

	private Renderer planktonRender;
	public float speedX;
	public float speedY;

	void Start(){
		planktonRender = GetComponent<Renderer> ();
	}

	void Update(){
		planktonRender.material.mainTextureOffset = new Vector2(Time.time*speedX, Time.time * speedY);
	}
}
