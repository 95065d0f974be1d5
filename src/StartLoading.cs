/*
 * Drives the startup progress bar. Awake disables the component so Update stays idle until
 * StartLoad, after which Update copies Progress into the slider each frame. LoadingAnim maps the
 * intro animation onto 0–40%, and LoadingScene then adds 2% per frame up to 100%. LoadUI tops the
 * bar up to 99% if needed, raises StartMainUI and hides the anchor.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartLoading : UIBase {

    public UISlider loadSlider;
    private int displayProgress;
    private float Progress;

    Animator anim = null;

    void Awake()
    {
        this.enabled = false;
    }

    void Update()
    {
        loadSlider.value = Progress;
    }

    public void StartLoad(string scene) {
        transform.Find("UIAhchor").gameObject.SetActive(true);
        this.enabled = true;
        StartCoroutine(LoadUI(scene));
    }

    IEnumerator LoadUI(string scene)
    {
        yield return LoadingScene(scene);

        yield return new WaitForEndOfFrame();
        float curprogress = this.Progress;
        // This local variable hides the field. After LoadingScene, Progress is 1.0, so the value
        // starts at 101 and the loop is skipped; it only counts up when progress ended lower.
        int displayProgress = (int)(curprogress * 100) + 1;
        while (displayProgress < 99)
        {
            displayProgress++;
            Progress = displayProgress / 100f;
            yield return new WaitForEndOfFrame();
        }

        MainFacade.Instance.dispatchEvent("StartMainUI", null);

        transform.Find("UIAhchor").gameObject.SetActive(false);

    }


    IEnumerator LoadingAnim(){

        loadSlider.value = 0;
        Progress = 0;

        float curprogress = 0;
        float normalizedTime = 0;
        int totalProgress = 40;

        displayProgress = (int)(curprogress * 100) + 1;

        if (anim == null)
        {   //加载特效才有这个
            // The Animator is found once and cached for later runs.
            anim = loadSlider.transform.parent.Find("eff_qidongyemian").GetComponentInChildren<Animator>();
        }

        string animString = anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        // Restarts the current clip from time 0 on layer 0.
        anim.Play(animString, 0, 0);


        yield return new WaitForEndOfFrame();
        while (normalizedTime < 1)
        {
            normalizedTime = anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
            
            // For example, a normalizedTime of 0.5 gives 20 and a Progress of 0.2; once it reaches
            // 1, the loop ends at 40.
            displayProgress = (int)(totalProgress * Mathf.Min(normalizedTime, 1f));
            Progress = displayProgress / 100f;
            yield return new WaitForEndOfFrame();
        }

        Progress = totalProgress / 100f; 

    }

    public IEnumerator LoadingScene(string scene)
    {
        yield return LoadingAnim();

        int toProgress = 60;

        int p_displayProgress = displayProgress;
        int n_displayProgress = 0;
        while (n_displayProgress < toProgress) {
            // LoadingAnim leaves Progress at 0.4, so this wait only applies while Progress is
            // below that; it keeps the base value in step with Progress.
            if (Progress < 0.4f) {
                p_displayProgress = (int)(Progress * 100);
                yield return new WaitForEndOfFrame();
                continue;
            }

            // 30 steps of 2 take the bar from its base of 40 to 100.
            n_displayProgress += 2;
            displayProgress = p_displayProgress + n_displayProgress;
            Progress = displayProgress / 100f;
            yield return new WaitForEndOfFrame();
        }
    }

    public override void m_Start()
    {
        StartLoad("");
    }
}
