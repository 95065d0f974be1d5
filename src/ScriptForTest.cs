/*
 * Keeps a flag, set by IN_RECT and OUT_RECT listeners registered in Start and removed in
 * OnDestroy, that GetRectState reports.
 */
using UnityEngine;

public class ScriptForTest : MonoBehaviour
{
    public static ScriptForTest instance;
    private bool m_bshow;

    private void Awake()
    {
        // The first instance to wake keeps the static slot; later ones don't replace it.
        if (instance == null)
        {
            instance = this;
        }

    }

    void Start()
    {

        EventListener.registerEvent("IN_RECT", InRect);
        EventListener.registerEvent("OUT_RECT", OutRect);
    }

    void OnDestroy()
    {
        EventListener.deleteEvent("IN_RECT", InRect);
        EventListener.deleteEvent("OUT_RECT", OutRect);
    }

    void InRect(object data)
    {
        m_bshow = false;
    }
    void OutRect(object data)
    {
        m_bshow = true;
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// True after OUT_RECT; false after IN_RECT or before any event.
    /// </summary>
    public bool GetRectState()
    {
        return m_bshow;
    }



    void OnGUI()
    {
    }
}
