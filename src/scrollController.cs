/*
 * Shifts the NGUI scroll view by rightMovement or by its opposite, then recenters it so a child
 * ends up centered.
 */
using UnityEngine;

public class scrollController : MonoBehaviour {

	public UIScrollView menu;
	public Vector3 rightMovement;

	public void OnRight(){
		menu.MoveRelative (rightMovement);
		menu.centerOnChild.Recenter();
	}

	public void OnLeft(){
		menu.MoveRelative (rightMovement*-1);
		menu.centerOnChild.Recenter();
	}
}
