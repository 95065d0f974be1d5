// Stands in for NGUI's UIInput (NGUI, a Unity UI library): a text field holding its value. The start's `type PATH
// TEXT` sets the value as a user's typing would.
using UnityEngine;
using UnityEngine.StandIn;

public class UIInput : MonoBehaviour, IShowsOnScreen, ITypeable
{
	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; }
	}

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}

	public string ScreenText { get { return mValue; } }

	public void TypeText(string text) { value = text; }
}
