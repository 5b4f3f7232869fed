/*
 * Orbits this object around the world origin on the vertical axis at speed degrees per second.
 */
using UnityEngine;

public class rotateAround : MonoBehaviour {

	public int speed = 20;

	void Update () {

		transform.RotateAround (Vector3.zero, Vector3.up, speed * Time.deltaTime);

	}
}
