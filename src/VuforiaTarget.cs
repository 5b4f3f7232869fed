/*
 * On start, has Vuforia's state manager reassociate its trackables once.
 */
using UnityEngine;

public class VuforiaTarget : MonoBehaviour {
	
	void Start () {
		Vuforia.TrackerManager.Instance.GetStateManager().ReassociateTrackables();
	}
	
}
