/*
 * Reacts to its Toggle's value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SortUIBehavior : MonoBehaviour
{
    public string obj;

    // Use this for initialization
    void Start()
    {
        this.GetComponent<Toggle>().onValueChanged.AddListener(ToggerValueChnage);
        // Calls the handler once with the current state, so the initial state is handled the same
        // way as a later change.
        ToggerValueChnage(this.GetComponent<Toggle>().isOn);
    }

    private void ToggerValueChnage(bool ison)
    {
        if (ison)
        {
        }
    }
}
