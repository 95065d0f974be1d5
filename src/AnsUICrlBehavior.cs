/*
 * Turns GameFacade events into the answer scene's panels. CurrentQuestionInfo opens the start
 * panel and queues the question audio, and AddGradeEvent either shows the grade panel or starts a
 * new question. AnsEnd shows the failure panel, or the win panel after 1.5 seconds. The audio
 * names from the latest CurrentQuestionInfo are kept in questionaudios, so the replay button can
 * play the same sequence again through PlayAudio.
 */
using UnityEngine;
using System.Collections;

public class AnsUICrlBehavior : UIBase
{
    public GameObject StartUIObj;
    public GameObject AddGradeUIObj;
    public GameObject FailedUIObj;
    public GameObject WinedUIObj;
    public GameObject RePlaybtn;
    GameFacade GSM;

    AudioSource qaudio;
    /// <summary>
    /// The running audio sequence; it is stopped before each restart, so only one plays at a time.
    /// </summary>
    Coroutine audioRoutine;

    System.Collections.ArrayList questionaudios;
    public override void m_Start()
    {
        GSM = GameFacade.Instance;
        GSM.registerEvent("AddGradeEvent", AddGradeUI);
        GSM.registerEvent("CurrentQuestionInfo", ShowStartInfo);
        GSM.registerEvent("AnsEnd", AnsFinishUI);

        qaudio = transform.Find("QuestionAudio").GetComponent<AudioSource>();
        RePlaybtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(PlayQAudio));
    }

    void ShowStartInfo(object data)
    {
        StartCoroutine(ShowStart(data));
    }

    IEnumerator ShowStart(object data)
    {
        System.Collections.ArrayList array = (System.Collections.ArrayList)data;
        // Indexes 4 and 5 hold the question and second audio names; the same array goes on to the
        // start panel, which reads indexes 0 to 3.
        string queclip = (string)array[4];
        string norclip = (string)array[5];
        if (questionaudios == null)
        {
            questionaudios = new System.Collections.ArrayList();
        }
        questionaudios.Clear();
        questionaudios.Add(queclip);
        questionaudios.Add(norclip);

        // The start panel opens one second after the event, and the audio starts one second after
        // that.
        yield return new WaitForSeconds(1);
        StartUIObj.SetActive(true);
        StartUIObj.GetComponent<AnsStartUIBehavior>().ShowStartInfo(data);

        yield return new WaitForSeconds(1);
        if (audioRoutine != null)
        {
            StopCoroutine(audioRoutine);
        }
        audioRoutine = StartCoroutine(PlayAudio());
    }
    void AddGradeUI(object data)
    {
        // The empirical value is broadcast first, in both branches.
        GSM.dispatchEvent("ShowEmpiriticalInfo", new object[] { GSM.GetEmpirical() });
        if (data != null)
        {
            System.Collections.ArrayList array = (System.Collections.ArrayList)data;
            AddGradeUIObj.SetActive(true);
            // array[0] must be an EmpData; its Grade is broadcast after the grade panel is filled
            // in.
            EmpData emp = (EmpData)array[0];
            AddGradeUIObj.GetComponent<AddGradeUIBeahavior>().ShowInfo(array);
            Debug.Log("data != null");
            GSM.dispatchEvent("ShoWGradeInfo", new object[] { emp.Grade });
        }
        else
        {
            Debug.Log("InitSystem");
            AddGradeUIObj.SetActive(false);
            GameFacade.Instance.InitQuestion();
        }
    }

    void AnsFinishUI(object data)
    {
        // null means failure; any other value must be a RewardData.
        if (data == null)
        {
            FailedUIObj.SetActive(true);
        }
        else
        {
            StartCoroutine(ShowWin(data));
        }
    }

    IEnumerator ShowWin(object data)
    {
        yield return new WaitForSeconds(1.5f);

        RewardData idata = (RewardData)data;
        float EMPValue = (float)idata.EmpiricalValue;
        StarState star = idata.Star;
        int timer = idata.Timer;
        WinedUIObj.SetActive(true);
        WinedUIObj.GetComponent<AnsWniUIBehavoir>().ShowWinInfo((int)EMPValue, (int)star, timer, idata.Qdcount);


    }

    void PlayQAudio()
    {
        Animator anim = RePlaybtn.GetComponent<Animator>();
        string clipname = anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        anim.Play(clipname, 0, 0);
        // The button animation restarts in every state, but replay only happens while answering,
        // ready or paused.
        if (GSM.gameState.GetState() == AnsState.Answering || GSM.gameState.GetState() == AnsState.Ready || GSM.gameState.GetState() == AnsState.Pause)
        {
            if (audioRoutine != null)
            {
                StopCoroutine(audioRoutine);
            }
            audioRoutine = StartCoroutine(PlayAudio());
        }
    }

    IEnumerator PlayAudio()
    {
        string quesionaudio = string.Empty;
        string normalaudio = string.Empty;
        // The stored names are used only when exactly two are held.
        if (questionaudios.Count == 2)
        {
            quesionaudio = (string)questionaudios[0];
            normalaudio = (string)questionaudios[1];
        }
        AudioClip faudioclip = Resources.Load<AudioClip>("questionaudio/qingzhaochu_yin");
        AudioClip qaudioclip = Resources.Load<AudioClip>("questionaudio/"+quesionaudio+"_yin");
        // A second name of 0 means no second clip.
        AudioClip naudioclip = normalaudio == "0" ? null : Resources.Load<AudioClip>("questionaudio/" + normalaudio+"_yin");
        // Sequence: the fixed prompt, then the question clip, then the second clip, each waited
        // for its full length; nothing plays if the prompt clip is missing. Each earlier clip is
        // unloaded only after the next one has started.
        if (faudioclip != null)
        {
            qaudio.clip = faudioclip;
            qaudio.Play();

            yield return new WaitForSeconds(faudioclip.length);

            if (qaudioclip != null)
            {
                qaudio.clip = qaudioclip;
                qaudio.Play();
                Resources.UnloadAsset(faudioclip);
                yield return new WaitForSeconds(qaudioclip.length);
            }
            yield return new WaitForEndOfFrame();
            if (naudioclip != null)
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

    public override void Dispose()
    {
    }
}
