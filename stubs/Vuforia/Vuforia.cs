// Stand-in for the Vuforia AR kit: the abstract behaviours, the component factory, and the state
// manager that binds to the targets of the scene now loaded. The camera and tracker are not here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
	[AttributeUsage(AttributeTargets.Method)]
	public class FactorySetter : Attribute
	{
	}

	public interface IBehaviourComponentFactory
	{
	}

	public static class BehaviourComponentFactory
	{
		public static IBehaviourComponentFactory Instance { get; set; }
	}

	public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory
	{
	}

	public abstract class TrackableBehaviour : MonoBehaviour
	{
	}

	public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour
	{
	}

	public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour
	{
	}

	public abstract class CloudRecoAbstractBehaviour : MonoBehaviour
	{
	}

	public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour
	{
	}

	public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour
	{
	}

	public class StateManager
	{
		TrackableBehaviour[] trackables = new TrackableBehaviour[0];

		public void ReassociateTrackables()
		{
			trackables = UnityEngine.Object.FindObjectsOfType(typeof(TrackableBehaviour)).Cast<TrackableBehaviour>().ToArray();
		}

		public IEnumerable<TrackableBehaviour> GetTrackableBehaviours()
		{
			return trackables;
		}
	}

	public class TrackerManager
	{
		public static TrackerManager Instance { get; } = new TrackerManager();

		readonly StateManager stateManager = new StateManager();

		public StateManager GetStateManager()
		{
			return stateManager;
		}
	}
}
