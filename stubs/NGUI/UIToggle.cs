// Stands in for NGUI's UIToggle (NGUI, a Unity UI library): an on/off widget that flips on a click. Toggles that
// share a group number act as radio buttons: turning one on turns the others off, and a click does not turn the
// one that is on off.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public class UIToggle : MonoBehaviour, IShowsOnScreen
{
	static List<UIToggle> list = new List<UIToggle>();

	public int group = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] bool mIsActive = false;

	public bool value
	{
		get { return mIsActive; }
		set { Set(value); }
	}

	public string ScreenText { get { return mIsActive.ToString(); } }

	/// <summary>Sets the state; on a change, the others of the group turn off and onChange runs.</summary>
	public void Set(bool state)
	{
		if (mIsActive == state) return;
		mIsActive = state;
		if (state && group != 0)
		{
			UIToggle[] others = list.ToArray();
			for (int i = 0; i < others.Length; i++)
			{
				UIToggle t = others[i];
				if (t != null && t != this && t.group == group && t.mIsActive) t.Set(false);
			}
		}
		EventDelegate.Execute(onChange);
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	void OnClick()
	{
		if (!enabled) return;
		if (mIsActive && group != 0) return;
		Set(!mIsActive);
	}
}
