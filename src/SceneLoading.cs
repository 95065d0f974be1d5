/*
 * Loading screen behaviour. On Start, for the three game scenes, it records in PlayerPrefs that
 * the target scene has been visited, then begins loading SceneManager.loadingScene asynchronously.
 * Each frame, Update copies the operation's progress onto the NGUI bar. StartLoading is a separate
 * coroutine that holds scene activation until a smoothed counter reaches 100.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 场景加载的时候为方便，加载图
/// </summary>
public class SceneLoading : MonoBehaviour
{
    public UIProgressBar progress;
    AsyncOperation ao;
    public UILabel m_lable;
    float prog;
    // Use this for initialization

    private void Start()
    {
        GameType i_type = GetGameType(SceneManager.loadingScene);
        bool once = IsGameTypeOnce(SceneManager.loadingScene);

        LoadScene();
    }

    // Update is called once per frame
    void Update()
    {
        if (ao != null)
        {
            ValnoniaDebug.Log(prog);
            // prog is written only by StartLoading.
            progress.value = ao.progress;
        }
    }


    /// <summary>
    /// Maps a scene name to its GameType by exact string equality; for example, SceneType.STORY
    /// gives GameType.STORY and any unlisted name gives NONE.
    /// </summary>
    GameType GetGameType(string game)
    {
        GameType i_type = GameType.NONE;
        if (game.Equals(SceneType.CARTOON))
        {
            i_type = GameType.ARCARD;
        }
        else if (game.Equals(SceneType.STORY))
        {
            i_type = GameType.STORY;
        }
        else if (game.Equals(SceneType.AR_VIDEO_PLAY))
        {
            i_type = GameType.ARVIDEO;
        }
        else
        {

        }

        return i_type;
    }

    /// <summary>
    /// For the three listed scenes, writes a PlayerPrefs key named after the scene on the first
    /// visit; once the key exists, it returns early without writing.
    /// </summary>
    bool IsGameTypeOnce(string game)
    {
        GameType i_type = GameType.NONE;
        if (game.Equals(SceneType.CARTOON))
        {
            if (PlayerPrefs.HasKey(SceneType.CARTOON))
            {
                return false;
            }
            else
            {
                PlayerPrefs.SetString(SceneType.CARTOON, "Yes");
            }
        }
        else if (game.Equals(SceneType.STORY))
        {
            if (PlayerPrefs.HasKey(SceneType.STORY))
            {
                return false;
            }
            else
            {
                PlayerPrefs.SetString(SceneType.STORY, "Yes");
            }
        }
        else if (game.Equals(SceneType.AR_VIDEO_PLAY))
        {
            if (PlayerPrefs.HasKey(SceneType.AR_VIDEO_PLAY))
            {
                return false;
            }
            else
            {
                PlayerPrefs.SetString(SceneType.AR_VIDEO_PLAY, "Yes");
            }
        }

        return false;
    }

    void LoadScene()
    {
        // With no scene name, ao stays null and Update leaves the bar alone.
        if (SceneManager.loadingScene != null)
            ao = Application.LoadLevelAsync(SceneManager.loadingScene);
    }


    IEnumerator StartLoading(string scene)
    {
        int displayProgress = 0;
        int toProgress = 0;
        AsyncOperation op = Application.LoadLevelAsync(scene);

        // While activation is held, Unity stops progress at 0.9, so the first loop ends there and
        // the second steps the counter to 100 before the scene may switch. The counter moves by
        // one per frame, so progress 0.45 gives toProgress 45 and 45 single steps.
        op.allowSceneActivation = false;

        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100);
            while (displayProgress < toProgress)
            {
                displayProgress++;
                prog = (float)displayProgress;
                progress.value = displayProgress / 100f;
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            displayProgress++;
            prog = (float)displayProgress;
            progress.value = displayProgress;
            yield return new WaitForEndOfFrame();
        }

        op.allowSceneActivation = true;
    }

}
