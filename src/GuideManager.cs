/*
 * Runs the first-time tutorial as a chain of timed stages. m_Start starts it when
 * GameFacade.IsGuide is false and otherwise goes straight to questions. dirmove shows the
 * phone-swing prompt and records the camera's forward and right vectors; Update then counts
 * alternating swings and, after four, hands over to free shooting. ChoosePicture's onclick feeds
 * anyshoot for three shots, and its onclicktarget feeds anyshootcube for three target hits, which
 * leads to dirfinishall. Stage changes are deferred through GlobalUIManager.StartIEMethod, and
 * GuideMgr.ShowStep picks the panel for each stage.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 作用：新手引导的步骤
/// 1、首先将摄像机的第一次朝向记录并保存（ 1.首次点击）
/// 2、摄像机的朝向转动va角度（方向记录）
/// 3、摄像机的朝向回到初始值 进入自由射击阶段（2.引导随意射击步骤）
/// 4、射击三种不同目标各一次（ 3.引导射击目标步骤）
/// 5、答题引导结束 转入游戏游玩结束，弹出游戏游玩结束页面（4.引导游戏结束步骤）
/// </summary>
public class GuideManager : UIBase
{
    public AudioClip move;   //请向右转动手机的语音
    public AudioClip finis;  //答对一题语音
    public AudioClip anywhere; //任意射击的语音
    public AudioClip anytarget; //射击目标的语音
    public AudioClip finishall; //全部完成的语音
    public AudioClip leftaudio; //摆动语音（左）
    public AudioClip rightaudio; //摆动语音（右）

    ChoosePicture touch;  //射击组件
    Transform Cam; //摄像机
    Transform Point;//引导点
    /// <summary>
    /// Camera forward and right captured 1 s into dirmove; Update measures every swing against
    /// these rather than the live pose.
    /// </summary>
    Vector3 startfPos;//记录摄像机的初始朝向
    Vector3 startrPos;
    /// <summary>
    /// Number of swings detected so far, starting at 0; 4 ends the swing stage and 5 stops Update
    /// for good.
    /// </summary>
    int m_index;//引导第几阶段
    int rotatedir; //当前手机朝向
    AudioSource newUserAudio; //音效
    DeviatePromp dpromp; //手机朝向监听

    UILabel movelable;//手机摆动的文字
    Animator moveanim; //手机摆动的动画

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before Awake and after the
    /// component is destroyed.
    /// </summary>
    static GuideManager _instance;
    /// <summary>
    /// 当前引导阶段
    /// </summary>
    public int GuideState { get; private set; }

    int shootnum;//射击次数 射击三次摄像机依次复位 
    int shhootcube;//打击目标盒子次数

    public static GuideManager Instance
    {
        get { return _instance; }
    }

    static UnityAction yt;
    void Awake()
    {
        // Update stays off until dirmove's 4-second timer enables it, so no swing is counted
        // before startfPos and startrPos exist.
        _instance = this;
        //没有进入第一阶段不监听朝向
        this.enabled = false;
        dpromp = new DeviatePromp(5f, 5f);
    }
	
	// Update is called once per frame
	void Update ()
    {
        //射击目标开始后 停止监听朝向
        if (m_index > 4)
            return;
        //转向完成后进入随意射击阶段
        if (m_index == 4)
        {
            //回归
            dirfinishcur(dirshootanywhere);
            // dirfinishcur above plays the finish clip and runs dirshootanywhere 2 s later;
            // disabling and raising m_index to 5 keeps this branch from repeating.
            this.enabled = false;
            m_index++;
            return;
        }
        //监听手机朝向
        if(dpromp.isDeviate(Cam,startfPos))
        {
            bool temp=false;
            switch(rotatedir)
            {
                //向右转分支

                case 1:
                    // A positive dot product with the starting right vector means the camera now
                    // faces right of its start, which counts as the awaited right swing and
                    // switches the wait to left.
                    if(Vector3.Dot(Cam.forward,startrPos)>0)
                    {
                        temp=true;
                        rotatedir=2; 
                    }
                    break;
                    //向左分支
                case 2:
                    if (Vector3.Dot(Cam.forward, -startrPos) > 0)
                    {
                        temp = true;
                        rotatedir = 1;
                    }
                    break;
                    //初始化判断条件分支
                default:
                    if (Vector3.Dot(Cam.forward, startrPos) > 0)
                    {
                        temp = true;
                        rotatedir = 2;        
                    }
                    if (Vector3.Dot(Cam.forward, -startrPos) > 0)
                    {
                        temp = true;
                        rotatedir =1;
                    }
                    break;


            }

            if (temp)
            {
                m_index++;
                // Example: the fourth swing lifts m_index from 3 to 4 and returns without a new
                // prompt; the next frame takes the m_index == 4 branch.
                if (m_index >= 4)
                    return;
                //切换至下一个阶段
                movelable.text = rotatedir == 1 ?"请向右摆动手机":"请向左摆动手机";
                moveanim.SetInteger("Direct", rotatedir == 1 ? 1 : -1);
                newUserAudio.clip = rotatedir == 1 ? rightaudio : leftaudio;
                newUserAudio.Play();
            }
        }

    }


    public void anyshoot()
    {
        //防退出后继续检测是否射击
        if (shootnum < 0)
            return;
        shootnum++;

        //暴力射击三次后停止监听开始随机射击三次目标
       if (shootnum >= 3)
        {
            // Example: shots one and two raise shootnum to 1 and 2. The third reaches 3, detaches
            // the hook and turns the ray off. After 0.5 s dirfinishcur runs, and its callback
            // opens the target stage 2 s after that.
            shootnum = -1;
            touch.onclick = null;
            GameFacade.Instance.dispatchEvent("IconBtnActive", false);
            GlobalUIManager.Instance.StartIEMethod(0.5f, () =>
            {
                dirfinishcur(dirshootanytarget);
                GameFacade.Instance.dispatchEvent("ZhunXing", true);

            });
        }
    }

    /// <summary>
    /// Attached to onclicktarget in dirshootanytarget, so it counts only shots that hit an
    /// AnsUIBaseBehavior; -1 makes calls after the third one ignored.
    /// </summary>
    public void anyshootcube()
    {
        if (shhootcube < 0)
            return;
        shhootcube++;
        if (shhootcube >= 3)
        {
            shhootcube = -1;
            dirfinishall();
        }
    }

    /// <summary>
    /// 初始化引导
    /// </summary>
    public override void m_Start()
    {
        // Both branches need a GameObject named CubePoint with a child guadian; the else branch
        // hides it because the tutorial was already finished.
        Point = GameObject.Find("CubePoint").transform.Find("guadian");
        if (!GameFacade.Instance.IsGuide)
        {
            newUserAudio = GetComponent<AudioSource>();
            Cam = Camera.main.transform;
            touch = FindObjectOfType<ChoosePicture>();
            touch.onclick = anyshoot;
            moveanim = GameUtility.FindDeepChild<Animator>(GuideMgr.Instance.gameObject, "movePhone/shouji");
            movelable = GameUtility.FindDeepChild<UILabel>(GuideMgr.Instance.gameObject, "movePhone/spriteTip");
           //设置摄像机，设置朝向，启动第一阶段
            GameFacade.Instance.dispatchEvent("UpdateFashePosition", null);
            dirmove();
        }
        else
        {
            GameFacade.Instance.InitQuestion();
            Point.gameObject.SetActive(false);

        }

    }

    /// <summary>
    /// Timers run from this call. At 1 s the start vectors are recorded and rotatedir is set to 1.
    /// At 2 s UpdateFashePosition is sent again. At 4 s Update takes over and the GuideMgr click
    /// handler is cleared.
    /// </summary>
    private void dirmove()
    {
        //开启界面
        GuideMgr.Instance.gameObject.GetComponent<BoxCollider>().enabled = true;
        GameFacade.Instance.dispatchEvent("UpdateFashePosition", null);
        GuideMgr.Instance.ShowStep(GuideStep.movePhone);
        movelable.text = "请向右摆动手机";
        moveanim.SetInteger("Direct", 1);
        //延迟摄像机变化
        GlobalUIManager.Instance.StartIEMethod(1f, () =>
        {
            GameFacade.Instance.dispatchEvent("UpdateFashePosition", null);
            startfPos = Cam.forward;
            startrPos = Cam.right;
            //3s将方向的监听权全部交给Update
            GlobalUIManager.Instance.StartIEMethod(3f, () =>
            {
                this.enabled = true;
                UIEventListener.Get(GuideMgr.Instance.gameObject).onClick = null;
            });
            //进入第一阶段监听状态（向右转）
            GuideState = 1;
            rotatedir = 1;
            movelable.text = rotatedir == 1 ? "请向右摆动手机" : "请向左摆动手机";
            moveanim.SetInteger("Direct", rotatedir == 1 ? 1 : -1);
            newUserAudio.clip = rotatedir == 1 ? rightaudio : leftaudio;
            newUserAudio.Play();
        });

        //更新准星

        GlobalUIManager.Instance.StartIEMethod(2f, () =>
            {
                GameFacade.Instance.dispatchEvent("UpdateFashePosition", null);
            });

    }


    /// <summary>
    /// 第三阶段 随机射击阶段
    /// </summary>
    private void dirshootanywhere()
    {
        //开启射击监听 设置射击状态为2
        GuideState = 2;
        GuideMgr.Instance.GetComponent<BoxCollider>().enabled = false;
        GuideMgr.Instance.ShowStep(GuideStep.anyWhereShoot);
        GameFacade.Instance.dispatchEvent("UpdateFashePosition", null);
        newUserAudio.clip = anywhere;
        newUserAudio.Play();

        GameFacade.Instance.dispatchEvent("ISACTIVEZHUNXINGANIM", true);//准星动画
        GameFacade.Instance.dispatchEvent("ZhunXing", true);//开启事件相应
        GameFacade.Instance.dispatchEvent("IconBtnActive", true);
        Point.Find("Cube").gameObject.SetActive(false);
        GlobalUIManager.Instance.StartIEMethod(0, GlobalUIManager.Instance.ActiveAllUICollider);
    }

    /// <summary>
    /// 射击目标
    /// </summary>
    private void dirshootanytarget()
    {
        // ShowStep starts GuideMgr's countdown from 3, which shows 3, 2, 1 and 0 one second apart;
        // the 4 s timers below line up with its end.
        GuideMgr.Instance.ShowStep(GuideStep.shootThreeTarget);
        GuideState = 3;
        //禁用界面点击
        GlobalUIManager.Instance.StartIEMethod(0, GlobalUIManager.Instance.NotActveAllUICollider);
        //4s后启用界面点击
        GlobalUIManager.Instance.StartIEMethod(4, GlobalUIManager.Instance.ActiveAllUICollider);
        //启用“准星”事件
        GameFacade.Instance.dispatchEvent("ZhunXing", true);
        //记数到点后开始射击 
        GlobalUIManager.Instance.StartIEMethod(4, () =>
        {
            GuideMgr.Instance.gameObject.SetActive(false);
            GameFacade.Instance.dispatchEvent("IconBtnActive", true);
            // Target hits only start counting here, 4 s after this stage begins.
            touch.onclicktarget = anyshootcube;
            GameFacade.Instance.dispatchEvent("UpdateFashePosition", null);
        });
        newUserAudio.clip = anytarget;
        newUserAudio.Play();
    }

    /// <summary>
    /// 当前阶段完成
    /// </summary>
    private void dirfinishcur(UnityAction call=null)
    {
        GuideMgr.Instance.ShowStep(GuideStep.finishMovePhone);
        newUserAudio.clip = finis;
        newUserAudio.Play();
        // The next stage starts 2 s after this panel and clip; a null call only shows them.
        if (call != null)
       {
            GlobalUIManager.Instance.StartIEMethod(2, call);
        }
    }

    private void dirfinishall()
    {
        touch.onclicktarget = null;
        GameFacade.Instance.dispatchEvent("IconBtnActive", false);
        //射击三个目标后全部完成 界面提示引导结束
        //延迟出现气泡框
        GlobalUIManager.Instance.StartIEMethod(1, () =>
        {
            newUserAudio.clip = finishall;
            newUserAudio.Play();
            GuideMgr.Instance.gameObject.GetComponent<BoxCollider>().enabled = false;
            GuideMgr.Instance.ShowStep(GuideStep.guideFinish);
            //禁用界面点击
            GlobalUIManager.Instance.StartIEMethod(0, GlobalUIManager.Instance.NotActveAllUICollider);
            //2s后启用界面点击
            GlobalUIManager.Instance.StartIEMethod(2, GlobalUIManager.Instance.ActiveAllUICollider);
            //点击引导结束后 开始进入游戏
            UIEventListener.Get(GuideMgr.Instance.transform.Find("guideFinish").Find("enter").gameObject).onClick = (go) =>
            {
                // Runs only when the enter button is clicked. It grants three props and sets
                // IsGuide, so later m_Start calls take the skip branch. It then starts questions
                // and destroys this component, which clears Instance through OnDestroy.
                GuideMgr.Instance.gameObject.SetActive(false);
                Destroy(Point.gameObject);
                GameFacade.Instance.AddProps(PropAddTimer.PNAME);
                GameFacade.Instance.AddProps(PropFiveCoins.PNAME);
                GameFacade.Instance.AddProps(PropAutoAns.PNAME);
                GameFacade.Instance.IsGuide = true;
                GameFacade.Instance.InitQuestion();
                Destroy(newUserAudio);
                Destroy(this);
            };
            GameFacade.Instance.dispatchEvent("UpdateFashePosition", null);
        });
    }
    void OnDestroy()
    {
        _instance = null;
    }
}
