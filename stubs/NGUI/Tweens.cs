// Stand-in for NGUI's tweens (alpha, position, scale) and its scroll view with centre on child.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	public string callWhenFinished;
	public GameObject eventReceiver;
	float factor, direction = 1;

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = direction > 0 ? 0 : 1;
		Sample(factor);
	}

	// At its end the tween disables itself and sends callWhenFinished to eventReceiver.
	void Update()
	{
		factor = Mathf.Clamp(factor + direction * Time.deltaTime / duration, 0, 1);
		Sample(factor);
		if (factor == (direction > 0 ? 1 : 0))
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this);
		}
	}

	protected abstract void Sample(float factor);
}

// On the alpha of its object's widget.
public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void Sample(float factor)
	{
		GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class UIScrollView : MonoBehaviour
{
	public UICenterOnChild centerOnChild;

	// The view's centre: where the view stood at its start.
	internal Vector3 centre;

	void Awake()
	{
		centre = transform.position;
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
	}
}

// On the grid: finds its scroll view among the parents and registers with it.
public class UICenterOnChild : MonoBehaviour
{
	UIScrollView view;

	void Awake()
	{
		for (Transform t = transform.parent; t != null && view == null; t = t.parent)
			view = t.GetComponent<UIScrollView>();
		view.centerOnChild = this;
	}

	// Moves the view so that the child nearest to its centre sits on that centre.
	public void Recenter()
	{
		Transform nearest = null;
		foreach (Transform child in transform.children)
			if (nearest == null || Vector3.Distance(child.position, view.centre) < Vector3.Distance(nearest.position, view.centre))
				nearest = child;
		if (nearest != null)
			view.transform.position += view.centre - nearest.position;
	}
}
