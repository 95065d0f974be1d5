/*
 * Cycles a model's animations on tap. Start finds the object named Camera and the first Animator
 * in this object's children. Each mouse press whose ray from that camera hits a collider tagged
 * animal advances the Animator's integer parameter action.
 */
using UnityEngine;

public class NewAnimationAction : MonoBehaviour {

    private Animator m_animator;
    private bool m_canTouch = true;
    private Camera m_arcamera;
    private int num;
    public float m_setTime = 5f;
    public GameObject obj;
	public int AnimationNum;
	void Start () {
        // Without an object named Camera that has a Camera component, m_arcamera stays null and
        // Update does nothing.
        GameObject ARCameraObj = GameObject.Find("Camera");
        if (ARCameraObj != null)
        {
            ValnoniaDebug.Log("*****找到了ar相机");
            m_arcamera = ARCameraObj.GetComponent<Camera>();
        }
        m_animator = GetComponentInChildren<Animator>();
        if (m_animator != null)
        {
            ValnoniaDebug.Log("*****start Touched");
        }
    }
	
	void Update () {
        if (m_arcamera != null)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray m_ray = m_arcamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit m_hitInfo;
                if (Physics.Raycast(m_ray, out m_hitInfo))
                {
                    // Any collider tagged animal counts, not only this object's own.
                    if (m_hitInfo.collider.gameObject.tag == "animal")
                    {
                        ValnoniaDebug.Log("*****Touched");
                        m_canTouch = false;
                        if (m_animator != null)
                        {
                            // num wraps from 0 to AnimationNum-1. With AnimationNum 3, taps set 1,
                            // 2, 0, 1. With AnimationNum 1 or less, every tap sets 0.
                            if (num < AnimationNum-1)
                            {
                                ++num;
								ValnoniaDebug.Log(num);
                                m_animator.SetInteger("action", num);;
                            }
                            else
                            {
                                num = 0;
								ValnoniaDebug.Log(num);
                                m_animator.SetInteger("action", num);; 
                            }
                        }else{
                            ValnoniaDebug.Log("animator is null");
                        }
                    }
                }
            }
        }
    }
}
