/*
 * Steps an Animator through numbered actions, one per tap on an object tagged animation seen
 * through the camera named Camera. Each accepted tap increases num, writes it to the Animator's
 * integer parameter action and dispatches a narration event for the matching clip. Taps are
 * ignored while layer 0 is still playing the state named AnimationName. Once num reaches
 * AnimationNum it drops back by two, so from then on taps alternate between the last two actions.
 */
using UnityEngine;

public class YeAnimationAction : MonoBehaviour
{
    private Animator m_animator;
    private bool m_canTouch = true;
    public float m_setTime = 5;
    private Camera m_arcamera;//ar相机

    public string oldname = "2";
    private bool bdown;

    private int num;
    public int AnimationNum;
    public string AnimationName;
    // Use this for initialization
    void Start()
    {
        // Looked up by name once at Start; if no object named Camera exists, Update ignores all
        // input.
        GameObject cute = GameObject.Find("Camera");//获取ar相机
        if (cute != null)
        {
            ValnoniaDebug.Log("*****找到了ar相机");
            m_arcamera = cute.GetComponent<Camera>();
        }


        m_animator = this.GetComponentInChildren<Animator>();
        if (m_animator != null)
        {
            ValnoniaDebug.Log("*****start Touched");
        }
    }

    /// <summary>
    /// num is not reset here, so a new count takes effect only while num is still below it.
    /// </summary>
    public void SetAnimationCount(int anum)
    {
        AnimationNum = anum;
    }
    // Update is called once per frame
    void Update()
    {


        if (m_arcamera != null)
        {

            //判断手指的触摸
            if (Input.GetMouseButtonDown(0))
            {
                //转化视角
                Ray ray = m_arcamera.ScreenPointToRay(Input.mousePosition);
                //与物体发射碰撞线
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit))
                {
                    //和物体发射碰撞线
                    GameObject touchobj = hit.collider.gameObject;
                    if (touchobj.tag == "animation")
                    {
                        if (m_animator != null)
                        {
                            AnimatorStateInfo mystate = m_animator.GetCurrentAnimatorStateInfo(0);

                            // A normalizedTime below 1 means the current pass of that state hasn't
                            // finished, so the tap is dropped.
                            if (mystate.IsName(AnimationName) && mystate.normalizedTime < 1.0f)
                            {
                                return;
                            }
                        }
                        ValnoniaDebug.Log("********************************************************************Touched");
                        m_canTouch = false;

                        if (m_animator != null)//播放动画
                        {

                            ValnoniaDebug.Log(AnimationNum + " : AnimationNum");

                            if (num < AnimationNum)
                            {
                                num++;

                                ValnoniaDebug.Log(num);
                                //设置动画
                                m_animator.SetInteger("action", num);

                                //触发声音
                                ShoutOBJ shoutobj;
                                // Example with AnimationNum 5: num 1, 2 and 3 play clips 0, 1 and
                                // 2, while num 4 and 5 both play clip 3, so the alternating final
                                // actions share one clip.
                                if (num > AnimationNum - 2)
                                {
                                    shoutobj.num = AnimationNum - 2;
                                }
                                else
                                {
                                    shoutobj.num = num - 1;
                                }
                                shoutobj.bplay = true;
                                EventListener.dispatchEvent(EventName.RESOURCE_PLAY_SHOUT, shoutobj);

                                if (num == AnimationNum)
                                {
                                    num -= 2;
                                }
                            }

                         
                        }
                        else
                        {
                            ValnoniaDebug.Log("animator is null");
                        }
                    }
                }
            }
        }
    }



}
