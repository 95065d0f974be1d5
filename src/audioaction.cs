/*
 * Each frame casts a ray from the object named Camera through the pointer position; hitting an
 * animal-tagged collider disables further checks until ResetTouch runs.
 */
using UnityEngine;

public class audioaction : MonoBehaviour
{
    private Camera m_arcamera;

    private bool m_canTouch = true;

    public float m_setTime = 5;
    // Use this for initialization
    void Start()
    {
        // Without an object named Camera, m_arcamera stays null and Update never raycasts.
        GameObject arcamera = GameObject.Find("Camera");
        if (arcamera != null)
        {
            ValnoniaDebug.Log("*****找到了ar相机");
            m_arcamera = arcamera.GetComponent<Camera>();
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (!m_canTouch)
        {
            ValnoniaDebug.Log("*****m_canTouch false");
            return;
        }
        if (m_arcamera != null)
        {
            Ray r = m_arcamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit box;
            if (Physics.Raycast(r, out box))
            {

                ValnoniaDebug.Log("*****m_canTouch");
                // No button press is checked, so resting the pointer over an animal counts as a
                // hit.
                if (box.collider.gameObject.tag == "animal")
                {
                    m_canTouch = false;
                    ValnoniaDebug.Log("*****Touched");
                }

            }


        }
    }

    private void ResetTouch()
    { m_canTouch = true; }
}
