/*
 * Drives an NGUI slider as an endless bar: it grows 0.005 per frame and wraps to zero, so each
 * cycle takes 200 frames.
 */
using UnityEngine;

public class UISliderValue : MonoBehaviour
{
    public UISlider m_UISlider;
    // Use this for initialization
    void Start()
    {
        m_UISlider.value = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_UISlider.value < 1)
        {
            m_UISlider.value += 0.005f;
        }
        else if (m_UISlider.value >= 1)
        {
            m_UISlider.value = 0;
        }
    }
}
