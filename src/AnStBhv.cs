/*
 * Shows a question-start dialog with a row of question steps, the question text, an answer count,
 * a countdown clock and spoken question audio. On id 5005 it gets the question count, the 1-based
 * index and the question data through ids 2013, 2014 and 2011, then packs them into a six-item
 * ArrayList. UpdateInfo passes that list to ShowInfo unless every question is finished or the
 * panel is already open. ShowInfo fills the labels, starts PlayAudio and calls id 5003, then
 * starts the countdown after one second. Update ticks the countdown; when it reaches zero, or when
 * the start button is pressed, StartAns hides the panel and calls id 2006. The component's enabled
 * flag decides whether Update runs, and questionaudios carries the clip names from ShowInfo to
 * PlayAudio.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AnStBhv : BaseBhv 
{
    public GameObject title;
    public GameObject index;
    public GameObject content;
    public GameObject anscount;
    public GameObject startbtn;
    public GameObject timetxt;
    public GameObject mContainer;
    public GameObject RePlaybtn;
    public AudioClip normalclip;
    public AudioClip endclip;
    /// <summary>
    /// Countdown length in seconds. ShowInfo truncates it to an int when it resets the clock, so
    /// 10.7 counts down from 10.
    /// </summary>
    public  float timer = 10;
    /// <summary>
    /// Seconds left on the clock. The initial 3 is only what Awake displays before any question
    /// arrives.
    /// </summary>
    private int _timer = 3;
    /// <summary>
    /// Time.time at which Update next ticks the clock down by one.
    /// </summary>
    private float timer_ = 3;
    /// <summary>
    /// Set only after ShowInfo's one-second delay and cleared by StartAns, so the clock does not
    /// tick while the dialog is opening.
    /// </summary>
    private bool Starttiming = false;
    AudioSource taudio;
    AudioSource qaudio;
    /// <summary>
    /// Holds the question clip name and then the follow-up clip name. ShowInfo writes it and
    /// PlayAudio reads it, including when the replay button restarts the audio.
    /// </summary>
    ArrayList questionaudios;
    /// <summary>
    /// False until the first ShowInfo has run, so the dialog animation is restarted only from the
    /// second question on.
    /// </summary>
    bool isFirst;
    /// <summary>
    /// Handle to the running PlayAudio, so each new start stops the previous sequence and only one
    /// voice plays at a time.
    /// </summary>
    Coroutine audioRoutine;
    protected override void InitSub(params object[] data)
    {
        RePlaybtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            // Restarts whatever clip the button's animator is playing on layer 0 from its first
            // frame, then restarts the voice sequence.
            Animator a = RePlaybtn.GetComponent<Animator>();
            string clipname = a.GetCurrentAnimatorClipInfo(0)[0].clip.name;
            a.Play(clipname, 0, 0f);
            if (audioRoutine != null)
                StopCoroutine(audioRoutine);
            audioRoutine = StartCoroutine(PlayAudio());
        }));
    }

    protected override void Awake()
    {
        base.Awake();
        // The voice source is a child of this object and the tick source is a child of mContainer,
        // so both children must exist.
        qaudio = transform.Find("QuestionAudio").GetComponent<AudioSource>();
        taudio = mContainer.transform.Find("TimmingAudio").GetComponent<AudioSource>();
        startbtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(StartAns));
        // Disabled so that Update does not run until ShowInfo enables it.
        enabled = false;
        SetTime(this._timer);
       
    }

    protected virtual void Update()
    {
        if (Starttiming)
        {
            // Fires at most once per second. With timer 10 the clock goes 9, 8 and down. Ticks at
            // 2 and above play normalclip and the tick at 1 plays endclip. At 0 no sound plays and
            // StartAns runs 0.4 seconds later.
            if (Time.time >= timer_)
            {
                timer_ = Time.time + 1;
                this._timer--;
                SetTime(this._timer);
                if (this._timer <= 0)
                {
                    enabled = false;
                    // StartAns cancels any pending invoke of itself, so pressing the start button
                    // within these 0.4 seconds still runs it only once.
                    Invoke("StartAns", 0.4f);
                    return;
                }
                else if (this._timer <= 1)
                {
                    taudio.clip = endclip;
                }
                else
                {
                    taudio.clip = normalclip;
                }
                taudio.Play();
            }
        }
    }

    public override void UpdateInfo(params object[] data)
    {
        // Nothing is shown once every question is finished. A call while the panel is already open
        // is ignored, so a question on screen is never restarted.
        if (ARFacade.Instance.arGameState.GetAnsState() == AnsState.AllFinish)
            return;
        if (!mContainer.activeInHierarchy)
            StartCoroutine(ShowInfo(data[0]));
    }

    IEnumerator ShowInfo(object data)
    {
        enabled = true;
        // Expected layout: [0] question count, [1] 1-based question index, [2] question text, [3]
        // answer count as int, [4] question clip name, [5] follow-up clip name. A different type
        // at any slot throws InvalidCastException.
        ArrayList array = (ArrayList)data;
        string queclip = (string)array[4];
        string norclip = (string)array[5];
        if(questionaudios==null)
        {
            questionaudios = new ArrayList();
        }
        questionaudios.Clear();
        questionaudios.Add(queclip);
        questionaudios.Add(norclip);
        int qcount = (int)array[0];
        int qindex = (int)array[1];
        string info = (string)array[2];
        int acount = (int)array[3];
        // The clock is set here so the label shows the full time while the dialog opens. It is set
        // again after the delay.
        timer_ = Time.time + 1;
        this._timer = (int)this.timer;
        SetqindexState(qcount, qindex);
        content.GetComponent<UILabel>().text = info+" ";
        anscount.GetComponent<UILabel>().text = "X"+acount.ToString();
        mContainer.SetActive(true);
        if(isFirst)
        {
            Animator animator_ = GameUtility.FindDeepChild<Animator>(this.gameObject, "duihuakuan");
            string clipname = animator_.GetCurrentAnimatorClipInfo(0)[0].clip.name;
            animator_.Play(clipname, 0, 0f);
            animator_.speed = 1.0f;
        }
        isFirst = true;
        if (audioRoutine != null)
            StopCoroutine(audioRoutine);
        audioRoutine = StartCoroutine(PlayAudio());
        SetTime(this._timer);
        // Calls id 5003, the id BarbetteBhv registers. Its handler reads its own values through
        // ids 2011 and 2012 rather than these arguments.
        CallBehavoirMethod(5003, null, new ArrayList() { info, acount, acount});
        Resources.UnloadUnusedAssets();
        // Gives the dialog one second to open before the countdown starts.
        yield return new WaitForSeconds(1.0f);
        taudio.clip = normalclip;
        taudio.Play();
        Starttiming = true;
        // Resetting after the delay gives the first tick a full second: with timer 10 the label
        // shows 00:10 and changes to 00:09 one second later.
        timer_ = Time.time + 1;
        this._timer = (int)this.timer;
        SetTime(this._timer);
    }

    protected virtual void SetqindexState(int qcount, int qindex)
    {
        // qindex is 1-based. A value of 0, or one above the title's child count, makes GetChild
        // throw.
        index.transform.parent = title.transform.GetChild(qindex - 1);

        // Example with five title children, qcount 4 and qindex 2: child 0 is set to Ans and child
        // 1 to OnAns, and child 1 receives the index marker. Children 2 and 3 are set to noAns,
        // child 3 is flagged last, and child 4 is hidden.
        for (int i = 0; i < title.transform.childCount; i++)
        {
            GameObject go = title.transform.GetChild(i).gameObject;
            if (i < qcount)
            {
                go.SetActive(true);
                ASAnsCUIBehavoir ans = go.GetComponent<ASAnsCUIBehavoir>();
                if (i == qindex - 1)
                {
                    ans.SetState((int)ASAnsCBehavoir.OnAns);
                    index.transform.parent = title.transform.GetChild(i);
                    index.transform.localPosition = new Vector3(-3.3f, index.transform.localPosition.y, index.transform.localPosition.z);
                }
                else if (i < qindex - 1)
                {
                    ans.SetState((int)ASAnsCBehavoir.Ans);
                }
                else
                {
                    ans.SetState((int)ASAnsCBehavoir.noAns);
                }
                if(i==qcount-1)
                {
                    ans.IsLast(true);
                }
                else
                {
                    ans.IsLast(false);
                }
            }
            else
            {
                go.SetActive(false);
            }
        }
        // Re-lays out the grid after its children were shown or hidden.
        title.GetComponent<UIGrid>().Reposition();
    }

    protected virtual void StartAns()
    {
        // Setting speed 0 and playing from time 0 freezes the dialog animation on its first frame.
        // ShowInfo sets the speed back to 1 from the second show on.
        Animator animator_ = GameUtility.FindDeepChild<Animator>(mContainer, "duihuakuan");
        string clipname = animator_.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        animator_.speed = 0f;
        animator_.Play(clipname, 0, 0f);
        
        ARFacade.Instance.SetZero();
        CancelInvoke("StartAns");
        // Stops Update and the countdown, so no further tick sounds play and no second StartAns is
        // scheduled.
        enabled = false;
        Starttiming = false;
        ARFacade.Instance.ClearPreQICON();
        CallBehavoirMethod(2006, null);

        Resources.UnloadUnusedAssets();
        // Hiding the panel is what lets UpdateInfo show the next question.
        mContainer.SetActive(false);
        
    }

    void SetTime(int timerr)
    {
        // Formats seconds as MM:SS with leading zeros. For 75, fen is 1 and miao is 15, giving
        // 01:15; 45 gives 00:45.
        int fen = timerr / 60;
        int miao = fen == 0 ? timerr : timerr % 60;
        int sfen = fen / 10;
        int gfen = sfen > 0 ? fen % 10 : fen;
        int smiao = miao / 10;
        int gmiao = smiao > 0 ? miao % 10 : miao;
        timetxt.GetComponent<UILabel>().text = sfen.ToString() + gfen.ToString() + ":" + smiao.ToString() + gmiao.ToString();
    }

    IEnumerator PlayAudio()
    {
        string quesionaudio = string.Empty;
        string normalaudio = string.Empty;
        // If the list holds anything but exactly two names, both names stay empty.
        if (questionaudios.Count == 2)
        {
            quesionaudio = (string)questionaudios[0];
            normalaudio = (string)questionaudios[1];
        }
        // Plays a fixed prompt clip, then the question clip, then the follow-up clip, waiting out
        // each clip's length. Each clip is loaded from Resources under questionaudio with the
        // suffix _yin.
        AudioClip faudioclip = Resources.Load<AudioClip>("questionaudio/qingzhaochu_yin");
        AudioClip qaudioclip = Resources.Load<AudioClip>("questionaudio/" + quesionaudio+ "_yin");
        AudioClip naudioclip = null;
        // A follow-up name of "0" means there is no third clip.
        if (normalaudio == "0")
        {
        }
        else
        {
            naudioclip = Resources.Load<AudioClip>("questionaudio/" + normalaudio + "_yin");
        }
        // If the prompt clip is missing, nothing plays, even when the other clips loaded.
        if (faudioclip != null)
        {
            qaudio.clip = faudioclip;
            qaudio.Play();
            yield return new WaitForSeconds(faudioclip.length);
            
            if (qaudioclip != null)
            {
                qaudio.clip = qaudioclip;
                qaudio.Play();
                // Each clip is unloaded once the next one has started. The last clip is unloaded
                // after it finishes.
                Resources.UnloadAsset(faudioclip);
                yield return new WaitForSeconds(qaudioclip.length);               
            }
            yield return new WaitForEndOfFrame();
            if(naudioclip!=null)
            {
                qaudio.clip = naudioclip;
                qaudio.Play();
                Resources.UnloadAsset(qaudioclip);
                yield return new WaitForSeconds(naudioclip.length);
                Resources.UnloadAsset(naudioclip);
            }
        }
        yield return new WaitForEndOfFrame();
    }

    protected override void InitID()
    {
        IDs.Add(5005);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        if (id == 5005)
        {
            // Each BehaviorState receives a result. That of 2013 is read as the question count and
            // that of 2014 as the 1-based index. That of 2011 is an IData whose properties are
            // read by name through reflection, ignoring case.
            BehaviorState bs = new BehaviorState();
            BehaviorState bs1 = new BehaviorState();
            BehaviorState bs2 = new BehaviorState();

            CallBehavoirMethod(2013, bs);
            CallBehavoirMethod(2014, bs1);
            CallBehavoirMethod(2011, bs2);

            IData idata = (IData)bs2.BehaviorData;

            // The order must match the indices ShowInfo reads.
            ArrayList arry = new ArrayList() { (int)bs.BehaviorData, (int)bs1.BehaviorData, (string)idata.GetValue("Content", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public), (int)idata.GetValue("ansCount", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public), (string)idata.GetValue("AudioQues", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public), (string)idata.GetValue("AudioNormal", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) };


            UpdateInfo(new object[] { arry });            
        }
    }
}
