/*
 * Runs the pre-question panel. ShowStartInfo fills in the question count, position, text and
 * answer count, then after three seconds starts a countdown in Update that ticks once per second.
 * When the countdown reaches zero or the start button is pressed, StartAns dispatches
 * UpdateFashePosition, tells GameFacade to start answering and hides the panel. The component
 * disables itself in Awake and turns back on after one second, and isFirst makes OnEnable replay
 * the dialog animation only on later activations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnsStartUIBehavior : MonoBehaviour
{
    public GameObject title;
    public GameObject index;
    public GameObject content;
    public GameObject anscount;
    public GameObject startbtn;
    public GameObject timetxt;

    public AudioClip normalclip;
    public AudioClip endclip;

    public float timer = 10;
    /// <summary>
    /// _timer counts down whole seconds; timer_ is the Time.time at which the next tick is due.
    /// </summary>
    int _timer = 10;
    float timer_ = 10;
    bool Starttiming = false;
    AudioSource taudio;
    bool isFirst;
    void Awake()
    {
        taudio = transform.Find("TimmingAudio").GetComponent<AudioSource>();
        startbtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(StartAns));

        // Disabling here keeps OnEnable from running on this first activation; Init enables the
        // component again, and that OnEnable call only sets isFirst.
        this.enabled = false;
        SetTime(_timer);

        Invoke("Init", 1);
    }

    void Init()
    {
        this.enabled = true;
    }

    void OnEnable()
    {
        if (isFirst)
        {
            Animator anim = GameUtility.FindDeepChild<Animator>(this.gameObject, "duihuakuan");
            string clipname = anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
            anim.Play(clipname, 0, 0);
            anim.speed = 1;
        }
        isFirst = true;
    }

    void Update()
    {
        if (!Starttiming)
            return;
        // Example with timer 10: the ticks show 9 down to 1, with normalclip from 9 to 2 and
        // endclip at 1; at 0 timing stops and StartAns runs 0.4 s later.
        if (Time.time >= timer_)
        {
            timer_ = Time.time + 1;
            _timer--;
            SetTime(_timer);
            if (_timer <= 0)
            {
                Starttiming = false;
                Invoke("StartAns", 0.4f);
            }
            else
            {
                if (_timer <= 1)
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

    public void ShowStartInfo(object data)
    {
        StartCoroutine(ShowInfo(data));
    }

    IEnumerator ShowInfo(object data)
    {
        System.Collections.ArrayList array = (System.Collections.ArrayList)data;
        // Layout of data: 0 is the question count, 1 the current question index counted from 1, 2
        // the question text and 3 the answer count.
        int qcount = (int)array[0];
        int qindex = (int)array[1];
        string info = (string)array[2];
        int acount = (int)array[3];
        // timer_ is set before the three second wait, so the first tick comes on the first Update
        // after timing starts.
        timer_ = Time.time + 1;
        _timer = (int)timer;
        SetqindexState(qcount, qindex);
        index.transform.parent = title.transform.GetChild(qindex - 1);
        content.GetComponent<UILabel>().text = info + " ";
        anscount.GetComponent<UILabel>().text = "X" + acount;
        SetTime(_timer);

        GameFacade.Instance.dispatchEvent("ShowQuestionInfo", new object[]{new System.Collections.ArrayList() { info, acount, acount } });
        Resources.UnloadUnusedAssets();

        yield return new WaitForSeconds(3);

        taudio.clip = normalclip;
        taudio.Play();
        Starttiming = true;

    }

    /// <summary>
    /// Example with qcount 5 and qindex 3: children 0 and 1 get state 2, child 2 gets state 1 and
    /// holds the index marker, children 3 and 4 get state 0, child 4 is marked last, and any
    /// further children are hidden.
    /// </summary>
    void SetqindexState(int qcount, int qindex)
    {
        for (int i = 0; i < title.transform.childCount; i++)
        {
            GameObject child = title.transform.GetChild(i).gameObject;
            if (i < qcount)
            {
                child.SetActive(true);
                ASAnsCUIBehavoir ab = child.GetComponent<ASAnsCUIBehavoir>();
                if (i == qindex - 1)
                {
                    ab.SetState(1);
                    index.transform.parent = title.transform.GetChild(i);
                    index.transform.localPosition = new Vector3(-3.3f, index.transform.localPosition.y, index.transform.localPosition.z);

                }
                else if (i < qindex - 1)
                {
                    ab.SetState(2);
                }
                else
                {
                    ab.SetState(0);
                }

                if (i == qcount - 1)
                    ab.IsLast(true);
                else
                    ab.IsLast(false);
            }
            else
            {
                child.SetActive(false);
            }
        }

        title.GetComponent<UIGrid>().Reposition();
    }

    void StartAns()
    {
        Starttiming = false;
        // Realigns the launch area before answering begins.
        GameFacade.Instance.dispatchEvent("UpdateFashePosition", null);
        GameFacade.Instance.AnsStart();
        Resources.UnloadUnusedAssets();
        Animator anim = GameUtility.FindDeepChild<Animator>(this.gameObject, "duihuakuan");
        string clipname = anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        anim.Play(clipname, 0, 0);
        // Resetting to the first frame at speed 0 keeps the dialog paused at its start until
        // OnEnable plays it again.
        anim.speed = 0;
        this.gameObject.SetActive(false);
    }
    void SetTime(int timerr)
    {
        // Formats seconds as MM:SS. For example, 75 gives h 1 and _m 15, so the text is 01:15, and
        // 9 gives 00:09.
        int h = timerr / 60;
        int _m = h == 0 ? timerr : timerr % 60;
        int hun = h / 10;
        int gewhouw = hun > 0 ? h % 10 : (h);
        int fen = _m / 10;
        int fengew = fen > 0 ? _m % 10 : (_m);

        timetxt.GetComponent<UILabel>().text = hun.ToString() + gewhouw + ":" + fen + fengew;
    }
}
