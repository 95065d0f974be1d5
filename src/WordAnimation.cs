/*
 * Reveals a formula made of letter models one mesh renderer at a time. Start gathers each letter's
 * renderers, hides them all and schedules SetWordActiveTrue to repeat, so one full reveal spans
 * roughly timeInterval seconds. A tap on an object tagged animation toggles isWordStart. Turning
 * it on lets the timer start showing renderers and dispatches a narration play event. Turning it
 * off hides everything, rewinds the cursor and dispatches a stop event.
 */
using UnityEngine;
//公式动画播放控制类
public class WordAnimation : MonoBehaviour {

    /// <summary>
    /// 字母模型列表
    /// </summary>
    public GameObject[] word;
    /// <summary>
    /// 动画时间
    /// </summary>
    public float timeInterval;
    /// <summary>
    /// 每个字母中的模型渲染器
    /// </summary>
    private MeshRenderer[][] m_mesh;
    /// <summary>
    /// 当前播放字母
    /// </summary>
    private int wordNum;

    /// <summary>
    /// 当前播放字母中的模型
    /// </summary>

    private int meshNum;

    /// <summary>
    /// True while the reveal runs; the repeating timer fires either way but only advances while
    /// this is set.
    /// </summary>
    private bool isWordStart;

    /// <summary>
    /// 动画总物体个数
    /// </summary>
    private int allObject;
    void Start()
    {
        //得到字母列表长度
        m_mesh = new MeshRenderer[word.Length][];
        
        //循环赋值

        for (int i = 0; i < word.Length; i++)
        {
            // Includes renderers on nested children, so each letter counts every mesh below it.
            m_mesh[i] = word[i].GetComponentsInChildren<MeshRenderer>();
            ValnoniaDebug.Log((int)m_mesh[i].Length);

            allObject += m_mesh[i].Length;
        }
      
        //得到每个物体要隐藏的时间差        
        float m_AnimInterval = timeInterval / allObject;
        //设置物体开始要隐藏
        SetWordActiveFalse();

        //反复调用
        InvokeRepeating("SetWordActiveTrue", 0, m_AnimInterval);

    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                GameObject animationobj = hit.transform.gameObject;
                if (animationobj.tag == "animation")
                {
                    if (!isWordStart)
                    {
                        isWordStart = true;
                        //播放声音从头开始
                        ShoutOBJ shoutobj;
                        shoutobj.num = 0;
                        shoutobj.bplay = true;
                        EventListener.dispatchEvent(EventName.RESOURCE_PLAY_SHOUT, shoutobj);
                    }
                    else
                    {
                        isWordStart = false;
                        SetWordActiveFalse();
                        //停止播放声音

                        ShoutOBJ shoutobj;
                        shoutobj.num = 0;
                        shoutobj.bplay = false;
                        EventListener.dispatchEvent(EventName.RESOURCE_PLAY_SHOUT, shoutobj);
                    }
                }
            }
        }
    }

    void SetWordActiveTrue()
    {
        //循环字母
        if(isWordStart)
         {
            // After the last letter wordNum equals word.Length, and later ticks do nothing until
            // SetWordActiveFalse rewinds it.
            if (wordNum < word.Length)
            {
                //每个字母中有n个物体，循环物体
                if (meshNum < m_mesh[wordNum].Length)
                {
                    //播放动画
                    m_mesh[wordNum][meshNum].enabled = true;
                    meshNum++;
                }
                //若播放完该物体，则播放该字母的下个物体
                else
                {
                    // The tick that moves to the next letter enables nothing, so each letter takes
                    // one tick more than its renderer count.
                    meshNum = 0;
                    wordNum++;
                }
            }
         }

    }
    /// <summary>
    /// 开始时所有物体设置为隐藏
    /// </summary>
    void SetWordActiveFalse()
    {
        for (int i = 0; i < word.Length; i++)
        {
            for (int j = 0; j < m_mesh[i].Length; j++)
            {
                m_mesh[i][j].enabled = false;
            }
        }
        wordNum = 0;
        meshNum = 0;
    }


}
