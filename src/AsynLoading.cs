/*
 * Runs the loading scene, which fills a progress bar and then switches to the requested scene.
 * LoadScene stores the target name in a static field before opening the "Loading" scene, and that
 * scene's Start reads the name back to begin the asynchronous load.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 加载界面，共2个（开始界面->AR界面，AR界面-> 开始界面）
/// </summary>
public class AsynLoading : MonoBehaviour {
    AsyncOperation op;
    static string LoadingName;

    private float prog;
    private void Start()
    {
        
        Resources.UnloadUnusedAssets();
        BgAudioManage.instance.SetBgAudio(new object());
        StartCoroutine(StartLoading(LoadingName));
    }
    void Update()
    {
    }

    public static void LoadScene(string name)
    {
        LoadingName = name;
        LoadingManager.Instance.StartLoadSence();
        Application.LoadLevel("Loading");
    }

    IEnumerator StartLoading(string scene)
    {
        int displayProgress = 0;
        int toProgress = 100;
        op =  Application.LoadLevelAsync(scene);
        op.allowSceneActivation = false;
        // Progress advances by 2 each frame, so it reaches 100 after 50 frames; scene activation
        // is held back until then.
        while (displayProgress < toProgress) {
            displayProgress += 2;
            prog = displayProgress;
            LoadingManager.Instance.SetLoadProgress(displayProgress / 100f);
            yield return null;
        }
        if (displayProgress > 99)
        {
            op.allowSceneActivation = true;
        }
        Resources.UnloadUnusedAssets();
    }
}
