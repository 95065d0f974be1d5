/*
 * Moves a queue of characters along a route of waypoints, which are the children of the object
 * named by pathName, one character after another. The object named "Bearrun" holds the shared
 * pigList and the wave counter, and every character reaches them through Firstscript. StartGo or
 * startgo reveals a character's models and sets its run flags. Update then steers the character
 * toward path child Indexddd and pauses PointWaitTime at each point. Once the last child is
 * passed, waittoStop starts the next entry in pigList, and when every character has finished, a
 * sound plays and FinishEff appears on each of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PigMove : MonoBehaviour
{
    /// <summary>
    /// 是否开始动画
    /// </summary>
    private bool BearStartGo=false;
   /// <summary>
   /// 组合起来的路径
   /// </summary>
    private Transform path;
    /// <summary>
    /// 一队小猪，开始和结束的小猪动画标示位
    /// </summary>
    private int wave = 0;

    /// <summary>
    /// Set to true when this character passes its last waypoint; it is hidden in the inspector but
    /// still serialized.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public bool SelfRunDone;
    /// <summary>
    /// 结束特效
    /// </summary>
    public GameObject FinishEff;
    /// <summary>
    /// 组合起来的路径
    /// </summary>
    public string pathName;
    /// <summary>
    /// 插值键值
    /// </summary>
    private int index_Temp;
    /// <summary>
    /// 路径点等待时间
    /// </summary>
    public float PointWaitTime;
    /// <summary>
    /// 插值类型
    /// </summary>
    public LerpGo LerpGO_m = LerpGo.LerpRotationAndGO;
    /// <summary>
    /// 测试模式标识
    /// </summary>
    public bool NOTestMod = true;
    /// <summary>
    /// 行走音效
    /// </summary>
    public AudioClip Doneaudioclip;
    /// <summary>
    /// 播放声音组件
    /// </summary>
    private AudioSource audioSourceScript;
    /// <summary>
    /// 移动速度
    /// </summary>
    public float speed = 0.2f;
    /// <summary>
    /// 从上一点移动到下一点的距离检测
    /// </summary>
    public float dismagnitudeMax = 2f;
    /// <summary>
    /// 小猪的起始位置比例
    /// </summary>
    public float Hight = 2f;
    /// <summary>
    /// 检测是否走完的时间
    /// </summary>
    private float timepass = 0f;
    /// <summary>
    /// 小猪下一个点的的预移动旋转朝向
    /// </summary>
	private Quaternion thispointRoation;
    /// <summary>
    /// 小猪前一个点预移动到的的位置
    /// </summary>
    private Vector3 thisPointPosition;
    /// <summary>
    /// 小猪前一个点预移动到的的朝向
    /// </summary>
    private Vector3 thisPointFoward;
    /// <summary>
    /// 平滑周期时间
    /// </summary>
	private float BetweenTime = 0;
    /// <summary>
    /// 动画是否开始
    /// </summary>
    private bool startGo;
    /// <summary>
    /// 第一次路径判断
    /// </summary>
    private int Indexddd=1;
    /// <summary>
    /// 检测到最后一个点就不要,再到下一个点了
    /// </summary>
    private bool intoLastPoint;
    /// <summary>
    /// 预移动预旋转位置检测
    /// </summary>
    public bool LerpRotationAndGOFrameMod = true;
    /// <summary>
    /// 小猪转向速度
    /// </summary>
    public float RoataSpeed = 2f;
    /// <summary>
    /// 小猪列表
    /// </summary>
    public List<GameObject> pigList = new List<GameObject>();
    /// <summary>
    /// 是否开始插值移动
    /// </summary>
    private bool move = true;
    /// <summary>
    /// 第一个小猪
    /// </summary>
    private GameObject firstpig;
    /// <summary>
    /// 第一个小猪控制脚本
    /// </summary>
    private PigMove Firstscript;
    /// <summary>
    /// 插值类型
    /// </summary>
    public enum LerpGo
    {
        NO,
        LerpRotation,
        LerpRotationAndGO
    }
    /// <summary>
    /// 初始化时隐藏模型
    /// </summary>
    private void Awake()
    {
        // Both child models stay hidden until StartGo or startgo turns them on; if either child is
        // missing, Find returns null and this line throws.
        transform.Find("body").gameObject.SetActive(false);
        transform.Find("Bip001").gameObject.SetActive(false);
    }
    /// <summary>
    /// 控制小猪的移动模式
    /// </summary>
    public void StartGo()
    {
        BearStartGo = true;
        // Only the first entry of pigList is revealed and animated here; the others only get
        // BearStartGo and wait for the character ahead of them to call startgo.
        if (pigList.IndexOf(gameObject) == 0)
        {
            //判断显示按钮，显示动画,播放音效，启动控制标志位      
            GetComponent<Animator>().SetTrigger("action");
           startGo = true;
            transform.Find("body").gameObject.SetActive(true);
            transform.Find("Bip001").gameObject.SetActive(true);
        }
}
    /// <summary>
    /// 停止走动
    /// </summary>
    public void FinishGo()
    {
        BearStartGo = false;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {   
        //播放更新矩阵的音效
        audioSourceScript = gameObject.AddComponent<AudioSource>();
        if (Doneaudioclip!=null)
        {
            audioSourceScript.clip = Doneaudioclip;
        }
        //找到小猪的父集
        firstpig = GameObject.Find("Bearrun").gameObject;
         Firstscript = firstpig.GetComponent<PigMove>();
        //获取路径总集子集
        path = GameObject.Find(pathName).transform;
        // Child 0 is the start point, which is why Indexddd begins at 1. For example, child 0 at
        // (1,0,3) with Hight 2 puts the character at (1,2,3).
        Transform comPath = path.GetChild(0);
        Vector3 originPos = this.transform.position;
        originPos.x = comPath.position.x;
        originPos.y = comPath.position.y + Hight;
        originPos.z = comPath.position.z;
        this.transform.position = originPos;
        // The starting pose is the baseline for the first segment's rotation lerp.
        thispointRoation = transform.rotation;
        thisPointPosition = transform.position;
        thisPointFoward = transform.forward;
        // Each character's Start starts the Bearrun character, so the first character runs as soon
        // as the scene loads.
        if (NOTestMod)
        {
            firstpig.GetComponent<PigMove>().startgo();
        }
        
    }
    /// <summary>
    /// 逐帧更新
    /// </summary>
	void Update()
    {
        //播放控制
		if (!startGo) 
        {
            return;
        }
        // FinishGo halts movement by clearing this flag.
        if (BearStartGo==false)
        {
            return;
        }
        //第一次路径判断
        if (Indexddd >= path.childCount )
        {
            return;
        }
        //顺序获得路径点
        Transform Travl = path.GetChild(Indexddd);
        //计算预移动目标向量
        Vector3 dir = Travl.position - thisPointPosition;
        //计算预移动目标向量
        Vector3 dir_Now = Travl.position - this.transform.position;
        //去除高度影响
        dir.y = 0;
        dir_Now.y = 0;
        //计算预移动向量和前向向量点积
        float F = Vector3.Dot(dir_Now, this.transform.forward);
        // The character steers only while it is farther than dismagnitudeMax and not pausing at a
        // point.
        if (dir_Now.magnitude > dismagnitudeMax && move == true)
        {
            if (LerpGO_m == LerpGo.LerpRotationAndGO)
            {
                //目标方向和现在方向需要夹角小于90
                if (F > 0f)
                {
                    BetweenTime += Time.deltaTime;
                    // Num is roughly the number of frames needed to cover the segment. For
                    // example, dir 2, speed 0.2 and deltaTime 0.02 give Num 500. With NumFix 2 and
                    // RoataSpeed 2, one second gives t = 1*2*2/5000 = 0.0008. Quaternion.Lerp
                    // clamps t to 0..1, so a negative NumFix keeps the start rotation.
                    float Num = dir.magnitude / (speed * Time.deltaTime);
                    float NumFix = Vector3.Dot(thisPointFoward, dir);
                    //开启帧检测预移动旋转模式
                    if (LerpRotationAndGOFrameMod)
                    {
                        transform.rotation = Quaternion.Lerp(thispointRoation, Quaternion.LookRotation(dir), BetweenTime * RoataSpeed * NumFix / (10 * Num));
                    }
                    //关闭帧检测预移动旋转模式
                    if (!LerpRotationAndGOFrameMod)
                    {
                        transform.rotation = Quaternion.Lerp(thispointRoation, Quaternion.LookRotation(dir_Now), BetweenTime * RoataSpeed * NumFix / (10 * Num));
                    }
                    // The character walks along its own facing, so its path bends as the lerp
                    // turns it.
                    transform.Translate(transform.forward.normalized * speed * Time.deltaTime, Space.World);
                }
                else if (F <= 0f)
                {
                    // When the waypoint has fallen behind, the index moves on and the character
                    // snaps to face the point with LookAt, which uses the full 3D position.
                    Indexddd += 1;
                    //直接朝向
                    transform.LookAt(Travl.position);
                    transform.Translate(transform.forward * speed * Time.deltaTime, Space.World);
                }
            }
            //测试模式时候使用的点插值平滑旋转代码
            if (LerpGO_m == LerpGo.LerpRotation)
            {
                BetweenTime += Time.deltaTime;
                // This evaluates left to right as (dir*500/speed)*deltaTime. For example,
                // 2*500/0.2*0.02 = 100.
                float Num = dir.magnitude * 500 / speed * Time.deltaTime;
                transform.rotation = Quaternion.Lerp(thispointRoation, Quaternion.LookRotation(dir),BetweenTime*RoataSpeed/Num);
                // In this mode the character moves straight along the segment direction, whatever
                // it is facing.
                transform.Translate(dir.normalized * speed * Time.deltaTime, Space.World);
            }
            if (LerpGO_m == LerpGo.NO)
            {
                // Without interpolation the character faces the waypoint at once and heads
                // straight at it.
                transform.rotation = Quaternion.LookRotation(dir_Now);
                transform.Translate(dir_Now.normalized * speed * Time.deltaTime, Space.World);
            }
            }
            //走到下一个点附近，插值完成时，开始记录状态
            if (!move || dir_Now.magnitude < dismagnitudeMax || dir.magnitude < dismagnitudeMax)
            {
                BetweenTime = 0;
                move = false;
                //计时器到了之后回复状态
                timepass += Time.deltaTime;
                if (timepass >= PointWaitTime)
                {
                    //判断到下一个点
                    Indexddd += 1;
                    move = true;
                    timepass = 0;
                    //记录下一次起始点的状态
                    thispointRoation = transform.rotation;
                    thisPointPosition = transform.position;
                    thisPointFoward = transform.forward;
                }
            
            }
            //一次走完你所有的路径点携程等待自毁，通知下一个小猪开始走，便签停止走动
            if (Indexddd > path.transform.childCount  - 1 && intoLastPoint==false)
            {
                SelfRunDone = true;
                StartCoroutine(waittoStop());
                 // Only the Bearrun instance's wave counts finished characters. With three
                 // characters, wave goes 1, 2, 3, and at 3 > 2 the celebration starts.
                 Firstscript.wave  += 1;
                if (Firstscript.wave > Firstscript.pigList.Count-1)
                {
                    audioSourceScript.Play();
                    //超时所有小猪开始庆祝最终小猪开始庆祝
                    for (int i = 0; i < Firstscript.pigList.Count; i++)
                    {
                    GameObject firerwork = Instantiate(FinishEff, Firstscript.pigList[i].gameObject.transform.position, Firstscript.pigList[i].gameObject.transform.rotation);
                    // The effects are parented under this character's parent, so they follow the
                    // tracked content.
                    firerwork.transform.parent = this.transform.parent;
                    }
                   
                }
                intoLastPoint = true;
            }
    }
    /// <summary>
    /// 打卡动画播放
    /// </summary>
    public void startgo()
    {
        // Unlike StartGo, this reveals and starts the character whatever its place in pigList.
        BearStartGo = true;
        startGo = true;
        GetComponent<Animator>().SetTrigger("action");
        transform.Find("body").gameObject.SetActive(true);
        transform.Find("Bip001").gameObject.SetActive(true);
    }
    /// <summary>
    /// 小猪完成动画携程
    /// </summary>
    IEnumerator waittoStop()
    {
        //等待点赞动作结束
        yield return new WaitForSeconds(0.15F);
        //趋势开启退场运动
        this.GetComponent<Animator>().SetTrigger("action");
        ValnoniaDebug.Log("a1");
        //停止插值
        startGo = false;
        //获取队列中小猪序列下一个，开启他的插值运动
        int TempNum = Firstscript.pigList.IndexOf(this.gameObject)+1;
        if (Firstscript.pigList.Count> TempNum)
        {
            Firstscript.pigList[TempNum].GetComponent<PigMove>().startgo();
        }
    }
}
