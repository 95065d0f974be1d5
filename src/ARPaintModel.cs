/*
 * Drives one coloured AR figure: a description string sets up its actions, then taps, spoken
 * results and the picture being found or lost decide what it plays and where it sits. Setting
 * Description parses the string into an init action, a tip action and a trigger-word-to-action
 * table, then plays the init action and schedules the tip action. TriggerAction serves recognised
 * speech, while Update turns a still tap on a collider tagged "animation" into the next action in
 * a rotating list. Each action name is used both as an Animator trigger and as the name of the
 * particle effect PlayParticle starts. Losing the picture moves the model to the origin and adds a
 * GyroController to the AR camera, and finding it again removes that controller and restores the
 * starting pose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ARPaintModel : MonoBehaviour
{

	public Animator m_animator;

	private Camera m_camera;
	private GameObject m_ARCamera;

    /// <summary>
    /// Index into m_actionKeyList. It is pre-incremented before each use, so the first tap plays
    /// entry 1 rather than entry 0.
    /// </summary>
    private int m_curActionIndex = 0;
	private string m_initAction = null;
	private string m_tipAction = null;
    /// <summary>
    /// Maps a spoken trigger word to the action it plays. m_actionKeyList holds the same actions in
    /// description order, followed by the tip action.
    /// </summary>
    private Dictionary<string, string> m_actionKeyDic = new Dictionary<string, string>();
    private List<string> m_actionKeyList = new List<string>();

    private string m_description = string.Empty;
    /// <summary>
    /// The setter parses first and then plays, so the parsed init and tip names are ready before
    /// PlayInitAnimation uses them.
    /// </summary>
    public string Description { set { m_description = value;  SplitKey(m_description); PlayInitAnimation(); } get { return m_description; } }

    private string m_resultStr = string.Empty;

    /// <summary>
    /// Pose captured in Start and put back when the picture is found again.
    /// </summary>
    private Vector3 m_originalPos = Vector3.zero;
    private Quaternion m_originalRotation = Quaternion.identity;

    private Vector3 m_beginTouchPosition;
    /// <summary>
    /// Seconds to wait before taps are accepted. Update counts it down every frame, so no tap or
    /// click counts for about the first 10 seconds.
    /// </summary>
    private float m_beginTouchTime = 10;

    private void Awake()
    {
        m_animator = GetComponent<Animator>();
        // Both objects are looked up by name. A missing "ARCamera" leaves m_ARCamera null, and the
        // recognition handlers then do nothing.
        m_camera = GameObject.Find("Camera").GetComponent<Camera>();
        m_ARCamera = GameObject.Find("ARCamera");

		EventListener.registerEvent("RECOGNITIONPICTUREFOUND", new EventListener.Callback(RecognitionPictureFound));
		EventListener.registerEvent("RECOGNITIONPICTURELOST", new EventListener.Callback(RecognitionPictureLost));
    }

    private void Start()
    {
        GameManage.isNotArFrame = false;

        m_originalPos = gameObject.transform.position;
        m_originalRotation = this.gameObject.transform.rotation;

    }

    /// <summary>
    /// Runs when the tracked picture is seen again. Destroying the gyro controller hands the camera
    /// back to tracking, and the model returns to the pose saved in Start.
    /// </summary>
    private void RecognitionPictureFound(object o)
    {
        if (m_ARCamera == null)
        {
            return;
        }

        //删除陀螺仪镜头
        GyroController second = m_ARCamera.GetComponent<GyroController>();
        if (second != null)
        {
            Destroy(second);
        }

        gameObject.transform.position = m_originalPos;
        this.gameObject.transform.rotation = m_originalRotation;
    }

    /// <summary>
    /// Runs when the picture is lost. The model moves to the world origin, and the gyro controller
    /// then steers the view.
    /// </summary>
    private void RecognitionPictureLost(object o)
    {
        if (m_ARCamera == null)
        {
            return;
        }

        transform.position = Vector3.zero;

        //增加陀螺仪镜头
        StartCoroutine(AddGyroController(0));
    }

    /// <summary>
    /// Adds the controller only if the camera has none, so repeated losses never stack controllers.
    /// It then dispatches "SetArPaintModelToCameraCenter" with false.
    /// </summary>
    protected IEnumerator AddGyroController(float t)
    {
        yield return new WaitForSeconds(t);

        GyroController add = m_ARCamera.GetComponent<GyroController>();

        if (add == null)
        {
            m_ARCamera.gameObject.AddComponent<GyroController>();
        }

        EventListener.dispatchEvent("SetArPaintModelToCameraCenter", false);

    }

    /// <summary>
    /// The key needs at least four '_'-separated parts: init action, tip action, '#'-separated
    /// trigger words, and '#'-separated actions in matching order. For example,
    /// "Init_Tip_a#b_Chufa1#Chufa2" gives a→Chufa1, b→Chufa2 and the list [Chufa1, Chufa2, Tip].
    /// There must be at least as many actions as triggers, and a repeated trigger word makes
    /// Dictionary.Add throw.
    /// </summary>
    private void SplitKey(string key)
    {
        string[] temps = key.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
        m_initAction = temps[0];
        m_tipAction = temps[1];

        string[] triggerTemps = temps[2].Split(new char[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
        string[] actionTemps = temps[3].Split(new char[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < triggerTemps.Length; i++)
        {
            string trigger = triggerTemps[i];
            string action = actionTemps[i];
            m_actionKeyDic.Add(trigger, action);
            m_actionKeyList.Add(action);
        }

        m_actionKeyList.Add(m_tipAction);
    }

    private void PlayInitAnimation()
    {
        PlayParticle(this.gameObject, m_initAction);
        m_animator.SetTrigger(m_initAction);

        // The tip action plays 8 seconds later unless a tap on the model cancels it first in
        // TriggerAnimation.
        Invoke("DelayPlayTipAction", 8);
    }

    private void DelayPlayTipAction()
    {
        PlayParticle(this.gameObject, m_tipAction);
        m_animator.SetTrigger(m_tipAction);
    }

    /// <summary>
    /// 出发动作
    /// </summary>
    public string TriggerAction(string result)
    {
        // Returns null when there is no result, when the base layer is not in the "Idle" state, or
        // when no description has been set yet. A running action is therefore never interrupted by
        // speech.
        if (string.IsNullOrEmpty(result) || m_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") == false || string.IsNullOrEmpty(m_description))
        {
            return null;
        }

        int curIndex = -1;
        m_resultStr = string.Empty;
        // Picks the trigger word whose last occurrence ends up furthest right in the result. For
        // example, with keys "a" and "b" in "xa yb", "a" is found at 1 and "b" at 4, so b's action
        // wins. Because the comparison is strict, on a tie the key enumerated first keeps it. If
        // nothing matches, an empty string is returned and nothing plays.
        foreach (var kvp in m_actionKeyDic)
        {
            int index = result.LastIndexOf(kvp.Key);
            if (index >= 0)
            {
                if (curIndex < index)
                {
                    curIndex = index;
                    m_resultStr = kvp.Value;
                }
            }
        }

        if (!string.IsNullOrEmpty(m_resultStr))
        {
            PlayParticle(this.gameObject, m_resultStr);
            m_animator.SetTrigger(m_resultStr);
        }

        return m_resultStr;
    }

    private void Update()
    {
        // While the left button is held over an NGUI element, the frame is ignored, so UI presses
        // never reach the model. The countdown also pauses during such frames.
        if (Input.GetMouseButton(0) && UICamera.Raycast(Input.mousePosition))
        {
            return;
        }

        if ((m_beginTouchTime -= Time.deltaTime) > 0)
        {
            return;
        }

        // In the Windows editor, mouse clicks are read. On every other platform, touches are read.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (IsPlayAnimationInMouseUp())
            {
                TriggerAnimation();
            }
        }
        else
        {
            if (IsPlayAnimationInEndTouch())
            {
                TriggerAnimation();
            }
        }
    }

    /// <summary>
    ///是否执行动画 PC
    /// </summary>
    /// <returns></returns>
    private bool IsPlayAnimationInMouseUp()
    {
        // A tap only counts while the figure is idle. The press position is stored, and the
        // release counts only if the pointer sits on exactly the same pixel, so any drag cancels
        // it.
        if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") == false)
        {
            return false;
        }

        if (Input.GetMouseButtonDown(0))
        {
            m_beginTouchPosition = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (m_beginTouchPosition == Input.mousePosition)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// 是否执行动画 Android
    /// </summary>
    /// <returns></returns>
    private bool IsPlayAnimationInEndTouch()
    {
        // Only single-finger input is read. The stored position is taken on Began and compared on
        // Ended, and a frame with two or more fingers skips both steps.
        if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") == false || Input.touchCount != 1)
        {
            return false;
        }

        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            m_beginTouchPosition = Input.mousePosition;
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            if (m_beginTouchPosition == Input.mousePosition)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 触发动作
    /// </summary>
    private void TriggerAnimation()
    {
        // Raycasts through m_camera from the pointer. Any collider tagged "animation" counts, not
        // only one belonging to this model.
        Ray ray = m_camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform.tag == "animation")
            {
                string actionName = GetNextActionName();
                PlayParticle(this.gameObject, actionName);
                m_animator.SetTrigger(actionName);

                // Once the user has tapped, the pending tip action from PlayInitAnimation is
                // dropped.
                CancelInvoke("DelayPlayTipAction");
            }
        }
    }

    /// <summary>
    /// 获取下一个动作名称
    /// </summary>
    /// <returns></returns>
    private string GetNextActionName()
    {
        // With an empty list this returns an empty string, which would be used as both the trigger
        // and the effect name. With three entries, successive taps pick indexes 1, 2, 0, 1, and so
        // on.
        int count = m_actionKeyList.Count;
        if (count <= 0)
        {
            return string.Empty;
        }

        int nextIndex = ++m_curActionIndex % count;
        return m_actionKeyList[nextIndex];
    }

    void OnDestroy()
    {
		EventListener.deleteEvent("RECOGNITIONPICTUREFOUND", new EventListener.Callback(RecognitionPictureFound));
		EventListener.deleteEvent("RECOGNITIONPICTURELOST", new EventListener.Callback(RecognitionPictureLost));

    }

    /// <summary>
    /// 播放特效
    /// </summary>
    void PlayParticle(GameObject particleParent, string particleName)
    {
        // Model-specific cases are matched on the instantiated object's name. For the ship, every
        // particle system under the parent plays, whatever action was asked for.
        if (gameObject.name == "d3_ship55(Clone)")
        {
            var particle = particleParent.GetComponentsInChildren<ParticleSystem>();
            if (particle != null)
            {
                for (int i = 0; i < particle.Length; i++)
                {
                    particle[i].Play();
                }
            }

            return;
        }

        // In these name-and-action cases, every child particle system whose GameObject carries the
        // action name plays, not just the first one found.
        if (gameObject.name == "d3_princess55(Clone)" && particleName == "Chufa2")
        {

            var particle = particleParent.GetComponentsInChildren<ParticleSystem>();
            if (particle != null)
            {
                for (int i = 0; i < particle.Length; i++)
                {
                    if (particle[i].gameObject.name == "Chufa2")
                        particle[i].Play();
                }
            }

            return;
        }

        if (gameObject.name == "d3_robot55(Clone)" && particleName == "Chufa1")
        {
            var particle = particleParent.GetComponentsInChildren<ParticleSystem>();
            if (particle != null)
            {
                for (int i = 0; i < particle.Length; i++)
                {
                    if (particle[i].gameObject.name == "Chufa1")
                        particle[i].Play();
                }
            }

            return;
        }

        if (gameObject.name == "d3_robot55(Clone)" && particleName == "Chufa2")
        {

            var particle = particleParent.GetComponentsInChildren<ParticleSystem>();
            if (particle != null)
            {
                for (int i = 0; i < particle.Length; i++)
                {
                    if (particle[i].gameObject.name == "Chufa2")
                        particle[i].Play();
                }
            }

            return;
        }

        if (gameObject.name == "d3_huadan55(Clone)" && particleName == "Chufa1")
        {
            var particle = particleParent.GetComponentsInChildren<ParticleSystem>();
            if (particle != null)
            {
                for (int i = 0; i < particle.Length; i++)
                {
                    if (particle[i].gameObject.name == "Chufa1")
                        particle[i].Play();
                }
            }

            return;
        }


        // In the general case, the first child with the action's name is found depth-first, and
        // only the first ParticleSystem on it or below it plays. A missing child is logged and
        // skipped.
        Transform particle1 = FindTheChildNode(this.gameObject, particleName);

        if (particle1 == null)
        {
            print("没有这个特效 :" + particleName);
            return;
        }

        var particle2 = particle1.gameObject.GetComponentInChildren<ParticleSystem>();

        if (particle2 != null)
        {
            particle2.Play();
        }
    }

    /// <summary>
    /// 在这父节点下递归查找子节点
    /// </summary>
    Transform FindTheChildNode(GameObject goParent, string chiildName)
    {

        // Transform.Find checks the direct children first. Only when that fails does the search
        // recurse into each child in order, and it returns null if no descendant has the name.
        Transform findChildNode = null;
        findChildNode = goParent.transform.Find(chiildName);

        if (findChildNode == null)
        {
            foreach (Transform g in goParent.transform)
            {
                findChildNode = FindTheChildNode(g.gameObject, chiildName);
                if (findChildNode != null)
                {
                    return findChildNode;
                }
            }

        }

        return findChildNode;

    }

    /// <summary>
    /// 播放特效
    /// </summary>
    void PlayParticle2(GameObject particleParent, string particleName)
    {
        if (gameObject.name == "d3_ship55(Clone)")
        {
            var particle = particleParent.GetComponentsInChildren<ParticleSystem>();
            if (particle != null)
            {
                for (int i = 0; i < particle.Length; i++)
                {
                    particle[i].Play();
                }
            }

            return;
        }

        if (gameObject.name == "d3_princess55(Clone)" && particleName == "Chufa2")
        {

            var particle = particleParent.GetComponentsInChildren<ParticleSystem>();
            if (particle != null)
            {
                for (int i = 0; i < particle.Length; i++)
                {
                    if (particle[i].gameObject.name == "Chufa2")
                        particle[i].Play();
                }
            }

            return;
        }

        Transform particle1 = FindTheChildNode(this.gameObject, particleName);

        if (particle1 == null)
        {
            print("没有这个特效 :" + particleName);
            return;
        }

        var particle2 = particle1.gameObject.GetComponentInChildren<ParticleSystem>();

        if (particle2 != null)
        {
            particle2.Play();
        }

    }

}
