/*
 * Added to type-4 models by Modelmanage; it turns a short tap on the model into an animation, a
 * particle burst and a shout. A press records oldtime. On release, a ray from the camera of the
 * object named "Camera" must hit a collider tagged "animation" within 1 second of the press. It
 * then plays the child particle system, fires the Animator trigger "action" and dispatches
 * RESOURCE_PLAY_SHOUT with shout 0, which Modelmanage sends to PlayShout. m_canTouch then blocks
 * new taps until ResetTouch runs m_setTime seconds later. Mouse input is read only in the Windows
 * editor, while single-finger touch is read on every platform.
 */
using UnityEngine;

public class ParticlesAttribution : MonoBehaviour
{
	private Animator m_animator;
	private Camera m_arcamera;
	private ParticleSystem m_ps;
	private int num;
	private float oldtime;
	/// <summary>
	/// Cleared when an action fires and restored by ResetTouch; this keeps one action from
	/// overlapping another.
	/// </summary>
	private bool m_canTouch = true;
	/// <summary>
	/// Cooldown in seconds before the next tap is accepted.
	/// </summary>
	public float m_setTime = 2f;

	// Use this for initialization
	private void Start()
	{
		// The camera is found by object name; if it is missing, Update does nothing.
		GameObject camera = GameObject.Find("Camera");
		if (camera != null)
		{
			m_arcamera = camera.GetComponent<Camera>();
		}

		m_animator = this.GetComponentInChildren<Animator>();

		m_ps = this.GetComponentInChildren<ParticleSystem>();
	}

	// Update is called once per frame
	private void Update()
	{
        if (m_arcamera != null)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetMouseButtonDown(0) && m_canTouch)
                {
                    oldtime = Time.time;
                }
                else if (Input.GetMouseButtonUp(0) && m_canTouch)
                {
                    Vector3 current_mouse = new Vector3(0, 0, 0);
                    current_mouse = Input.mousePosition;
                    Ray MyRay = m_arcamera.ScreenPointToRay(current_mouse);
                    RaycastHit hit;
                    if (Physics.Raycast(MyRay, out hit))
                    {
                        if (hit.collider.gameObject.tag == "animation")
                        {
                            float newtime = Time.time;
                            // A press held longer than 1 second is not a tap. Example: press at
                            // 3.0 and release at 3.8 fires; release at 4.2 is ignored.
                            if (newtime - oldtime > 1)
                            {
                                return;
                            }
                            if (m_animator != null)
                            {
                                m_canTouch = false;
                                ValnoniaDebug.Log("开始");
                                if (m_ps != null)
                                {
                                    m_ps.Play();
                                }
                                m_animator.SetTrigger("action");

                                //  播放叫声
                                ShoutOBJ so;
                                so.num = 0;
                                so.bplay = true;
                                EventListener.dispatchEvent("RESOURCE_PLAY_SHOUT", so);
                                // The cooldown is scheduled by method name.
                                Invoke("ResetTouch", m_setTime);
                            }
                        }
                    }
                }
            }


            // Only a single-finger touch counts; two or more fingers are ignored.
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began && m_canTouch)
                {
                    oldtime = Time.time;
                }
            }

            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended && m_canTouch)
                {
                    Vector3 current_mouse = new Vector3(0, 0, 0);
                    // Input.mousePosition is used for the ray, and Unity mirrors a single touch
                    // into it by default.
                    current_mouse = Input.mousePosition;
                    Ray MyRay = m_arcamera.ScreenPointToRay(current_mouse);
                    RaycastHit hit;
                    if (Physics.Raycast(MyRay, out hit))
                    {
                        ValnoniaDebug.Log(Input.mousePosition);
                        if (hit.collider.gameObject.tag == "animation")
                        {
                            float newtime = Time.time;
                            if (newtime - oldtime > 1)
                            {
                                return;
                            }
                            m_canTouch = false;
                            if (m_animator != null)
                            {
                                ValnoniaDebug.Log("*****animation Touched");
                                //          动画
                                m_canTouch = false;
                                ValnoniaDebug.Log("开始");
                                if (m_ps != null)
                                {
                                    m_ps.Play();
                                }
                                m_animator.SetTrigger("action");

                                //  播放叫声
                                ShoutOBJ so;
                                so.num = 0;
                                so.bplay = true;
                                EventListener.dispatchEvent("RESOURCE_PLAY_SHOUT", so);
                                Invoke("ResetTouch", m_setTime);
                            }
                        }
                    }
                }
            }
        }
	}

	/// <summary>
	/// Ends the cooldown started when the action fired.
	/// </summary>
	private void ResetTouch()
	{
		m_canTouch = true;
	}
}
