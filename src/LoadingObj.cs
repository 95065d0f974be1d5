/*
 * Single loading screen that listens for the "LoadingUI" event. A true payload shows it and
 * animates progress up to 40%; a false payload animates to 99% and then hides it. While the screen
 * is active, Update copies Loading's progress into the slider.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class LoadingObj : MonoBehaviour {



	public  GameObject obj;

	public UISlider loadSlider;//新进度条

	public static LoadingObj loadobj;
	private Animator anim;

	void Awake()
	{		
		// A second copy destroys itself before registering, so only the first copy handles the
		// event.
		if (loadobj != null)
		{			
			this.enabled = false;
			UnityEngine.Object.Destroy(this.gameObject);
			return;
		}
		loadobj = this;
        Loading.Instance.registerLoadingUI(ShowLoadUI);
    }

	void Update()
	{
		if (obj.activeInHierarchy)
		{
			loadSlider.value = Loading.Instance.Progress;
		}
	}

    void ShowLoadUI(object data)
    {
        if (obj == null)
        {
            return;
        }
        // The payload must be a bool; unboxing anything else throws.
        bool isactive = (bool)data;
        StartCoroutine(LoadUI(isactive));
    }

    IEnumerator LoadUI(bool isactive)
    {
        if (isactive)
        {
            obj.SetActive(isactive);
            loadSlider.value = 0;
            Loading.Instance.SetLoadProgress(0);
            float curprogress = Loading.Instance.Progress;
            int displayProgress = (int)(curprogress * 100) + 1;//起始百分点显示
            // From 0 the counter starts at 1, so progress moves 0.02, 0.03 up to 0.40, one step
            // per frame over 39 frames.
            while (displayProgress < 40)
            {
                displayProgress++;
                Loading.Instance.SetLoadProgress(displayProgress / 100.0f);
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            // Hiding runs only while the screen is active, and it continues from the current
            // progress.
            if (obj.active != isactive)
            {
                float curprogress = Loading.Instance.Progress;
                int displayProgress = (int)(curprogress * 100) + 1;//起始百分点显示
                while (displayProgress < 99)
                {
                    displayProgress++;
                    Loading.Instance.SetLoadProgress(displayProgress / 100.0f);
                    yield return new WaitForEndOfFrame();
                }
                obj.SetActive(isactive);
            }
        }
    }
}
