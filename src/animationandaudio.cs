/*
 * Plays the child Animator's action trigger and any child particles, then dispatches
 * RESOURCE_PLAY_SHOUT with clip 0 and play set. This happens whenever an object tagged animation
 * under the camera named Camera is tapped. A tap counts only if release comes within one second of
 * the press stored in oldtime. The mouse-button path runs only on iPhone, while the single-touch
 * path runs on every platform. Nothing plays or sounds if the object has no Animator in its
 * children.
 */
using UnityEngine;

public class animationAndAudio : MonoBehaviour
{
    public float m_setTime = 2;
    private Animator m_animator;
    private bool m_canTouch = true;
    private Camera m_arcamera;

    private ParticleSystem m_ps;

    private int num;
    // Use this for initialization
    void Start()
    {
        // Found by name at Start; without it Update does nothing.
        GameObject cute = GameObject.Find("Camera");
        if (cute != null)
        {
            m_arcamera = cute.GetComponent<Camera>();
        }


        m_animator = this.GetComponentInChildren<Animator>();
        if (m_animator != null)
        {

        }

        m_ps = this.GetComponentInChildren<ParticleSystem>();
        if (m_ps != null)
        {

        }
    }

    // Update is called once per frame
    private float oldtime;
    void Update()
    {

        if (m_arcamera != null)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (Input.GetMouseButtonDown(0) && m_canTouch == true)
                {
                    oldtime = Time.time;

                }
                else if (Input.GetMouseButtonUp(0) && m_canTouch == true)
                {

                    Vector3 mpos = new Vector3(0, 0, 0);

                    mpos = Input.mousePosition;

                    Ray ray = m_arcamera.ScreenPointToRay(mpos);
                    RaycastHit hit;

                    if (Physics.Raycast(ray, out hit))
                    {
                        GameObject touchobj = hit.collider.gameObject;
                        if (touchobj.tag == "animation")
                        {
                            float newtime = Time.time;
                            // Example: press at 3.2 s and release at 4.0 s gives 0.8, so the tap
                            // is accepted. Release at 4.5 s gives 1.3, and Update returns without
                            // playing anything.
                            if (newtime - oldtime > 1f)
                            {
                                return;
                            }


                            if (m_animator != null)
                            {


                                if (m_ps != null)
                                {
                                    m_ps.Play();
                                }


                                m_animator.SetTrigger("action");
                                // Declared without new and filled field by field, which C# allows
                                // for a struct local once every field is assigned.
                                ShoutOBJ shoutobj;
                                // Index 0 on every tap, so repeated taps always request the same
                                // clip.
                                shoutobj.num = 0;
                                shoutobj.bplay = true;
                                EventListener.dispatchEvent(EventName.RESOURCE_PLAY_SHOUT, shoutobj);


                            }
                        }
                    }
                }
            }

                // Only single-finger input is handled; with two or more fingers down neither
                // branch runs.
                if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began && m_canTouch == true)
                {
                        oldtime = Time.time;

                }
                else if (Input.touchCount == 1)
                {

                    // Release is detected from the touch's Ended phase, but the ray below is cast
                    // from Input.mousePosition.
                    if (Input.GetTouch(0).phase == TouchPhase.Ended && m_canTouch == true)
                    {

                        Vector3 mpos = new Vector3(0, 0, 0);

                        mpos = Input.mousePosition;

                        Ray ray = m_arcamera.ScreenPointToRay(mpos);
                        RaycastHit hit;

                        if (Physics.Raycast(ray, out hit))
                        {

                            ValnoniaDebug.Log(Input.mousePosition);
                            GameObject touchobj = hit.collider.gameObject;
                            if (touchobj.tag == "animation")
                            {
                                float newtime = Time.time;
                                if (newtime - oldtime > 1f)
                                {
                                    return;
                                }

                                if (m_animator != null)
                                {

                                    if (m_ps != null)
                                    {
                                        m_ps.Play();
                                    }

                                    m_animator.SetTrigger("action");

                                    ShoutOBJ shoutobj;
                                    shoutobj.num = 0;
                                    shoutobj.bplay = true;
                                    EventListener.dispatchEvent(EventName.RESOURCE_PLAY_SHOUT, shoutobj);

                                }
                            }
                        }
                    }

                }
        }
    }

    private void ResetTouch()
    {
        m_canTouch = true;
    }

}
