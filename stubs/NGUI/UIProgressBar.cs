// Stands in for NGUI's UIProgressBar, UISlider and UIScrollBar (NGUI, a Unity UI library): a value from 0 to 1 that
// runs onChange when it changes. Nothing is drawn, so there is no thumb or foreground to move.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public class UIProgressBar : MonoBehaviour, IShowsOnScreen
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}

	public string ScreenText { get { return mValue.ToString("0.##"); } }

	/// <summary>Brings the visuals in line with the value; the stand-in draws nothing.</summary>
	public void ForceUpdate() { }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }
