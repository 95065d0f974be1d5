// Stands in for NGUI's EventDelegate (NGUI, a Unity UI library): a callback kept in the event lists of NGUI widgets
// (UIButton.onClick, UIToggle.onChange, UIProgressBar.onChange) and run when the event happens.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	/// <summary>Runs every callback of the list; a callback may change the list while it runs.</summary>
	internal static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		EventDelegate[] copy = list.ToArray();
		for (int i = 0; i < copy.Length; i++)
			if (copy[i] != null && copy[i].mCallback != null) copy[i].mCallback();
	}
}
