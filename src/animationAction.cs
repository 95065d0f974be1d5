/*
 * Plays the child Animator's action trigger, and any child particle system, when an object tagged
 * animation is tapped through the camera named Camera. A tap counts only if release follows the
 * press within one second. On iPhone a mouse-button path runs as well as the single-touch path; on
 * other platforms only the touch path runs. Both paths store the press time in oldtime and, on
 * release, raycast from Input.mousePosition.
 */
using UnityEngine;

public class animationAction : MonoBehaviour {
    public float m_setTime=2;
    private Animator m_animator;
    private bool m_canTouch=true ;
    private Camera m_arcamera;

    private ParticleSystem m_ps;

    private int num;
    // Use this for initialization
    void Start () {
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
	void Update () {

        if (m_arcamera != null)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (Input.GetMouseButtonDown(0) && m_canTouch==true)
                {
                    oldtime = Time.time;
                   
                }
                else if (Input.GetMouseButtonUp(0) && m_canTouch==true)
                {

                    Vector3 mpos=new Vector3(0,0,0) ;

                    mpos = Input.mousePosition;

                    Ray ray = m_arcamera.ScreenPointToRay(mpos);
                    RaycastHit hit;

                    if (Physics.Raycast(ray, out hit))
                    {
                        GameObject touchobj = hit.collider.gameObject;
                        if (touchobj.tag == "animation")
                        {
                           float  newtime = Time.time;
                           // Example: press at 10.0 s and release at 10.6 s gives 0.6, so the
                           // trigger fires. Release at 11.3 s gives 1.3, and the tap is dropped.
                           if (newtime - oldtime > 1f)
                           {
                               return;
                           } 


                            if (m_animator != null)
                            {

                              
                                // Particles play only when an Animator exists, since this sits
                                // inside the Animator check.
                                if (m_ps != null)
                                {
                                    m_ps.Play();
                                }

                                
                                    // The trigger stays set until the Animator consumes it, so the
                                    // controller's transitions decide what plays.
                                    m_animator.SetTrigger("action");
                               

                            }
                        }
                    }
                }
            }

                 // Only single-finger input counts; with two or more touches neither branch runs
                 // and oldtime keeps its last value.
                 if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began && m_canTouch == true)
                {
                        oldtime = Time.time;
                      
                }
                else if (Input.touchCount == 1)
                {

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
