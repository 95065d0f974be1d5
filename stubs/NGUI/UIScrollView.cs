// Stands in for NGUI's UIScrollView, UIDragScrollView and SpringPanel (NGUI, a Unity UI library). Nothing is drawn or
// clipped and the start does not drag: a scroll view can go back to where it started, and a spring panel moves its
// object towards a target over the frames.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 mStartPos;
	bool mStartKnown;

	void Awake() { Remember(); }

	void Remember()
	{
		if (mStartKnown) return;
		mStartPos = transform.localPosition;
		mStartKnown = true;
	}

	/// <summary>Moves the content back to its start and stops any spring on it.</summary>
	public void ResetPosition()
	{
		Remember();
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		transform.localPosition = mStartPos;
	}

	/// <summary>Brings the scroll bars in line with the position; the stand-in has none linked.</summary>
	public void UpdatePosition() { }
}

/// <summary>Forwards drags on an item to its scroll view; the start makes no drags.</summary>
public class UIDragScrollView : MonoBehaviour { }

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	const float Strength = 10f;

	void Update()
	{
		Vector3 pos = transform.localPosition;
		Vector3 next = Vector3.Lerp(pos, target, 1f - System.MathF.Exp(-Strength * Time.deltaTime));
		if ((next - target).sqrMagnitude < 0.0001f)
		{
			next = target;
			enabled = false;
		}
		transform.localPosition = next;
	}
}
