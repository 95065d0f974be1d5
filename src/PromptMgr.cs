/*
 * Shows short floating text messages by spawning the eff_PromptLabel resource through an AnsEffect
 * under this object. Awake must run before any call, since it publishes the singleton, hides the
 * hint label and loads the effect template. ShowPrompt and Show do the same thing, and setting
 * isShowPrompt to false silences both.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 消息
/// </summary>
public class PromptMgr : MonoBehaviour
{
    static PromptMgr _instance;

    public static PromptMgr Instance
    {
        get
        {
            return _instance;
        }
    }

    AnsEffect prompt;

    UILabel labelHint;

    public bool isShowPrompt = true;
    void Awake()
    {
        _instance = this;
        // The hint label is kept hidden; its transform is only passed to prompt.Play together with
        // this object's transform.
        labelHint = labelHint = GameUtility.FindDeepChild<UILabel>(gameObject, "labelHint");
        labelHint.gameObject.SetActive(false);

        prompt = new AnsEffect(Resources.Load<GameObject>("eff_PromptLabel"), transform);
    }

    public void ShowPrompt(string message, float showTime = 2f)
    {
        if (isShowPrompt)
        {
            GameObject obj = prompt.Play(transform, labelHint.transform);
            // The spawned object must contain a UILabel child and a PromptEffBehavoir component.
            // showTime becomes its timer, and lifeVectory is fixed at 0.2 upward on y.
            UILabel label = obj.GetComponentInChildren<UILabel>();
            label.text = message;
            PromptEffBehavoir behavoir = obj.GetComponent<PromptEffBehavoir>();
            behavoir.timer = showTime;
            behavoir.lifeVectory = new Vector3(0, 0.2f, 0);
        }
    }

    /// <summary>
    /// Once started as a coroutine, hides labelHint after showTime seconds.
    /// </summary>
    IEnumerator _showPrompt(float showTime = 2f)
    {
        yield return new WaitForSeconds(showTime);
        labelHint.gameObject.SetActive(false);
    }

    public void Show(string message, float showTime = 2f)
    {
        if (isShowPrompt)
        {
            GameObject obj = prompt.Play(transform, labelHint.transform);
            UILabel label = obj.GetComponentInChildren<UILabel>();
            label.text = message;
            PromptEffBehavoir behavoir = obj.GetComponent<PromptEffBehavoir>();
            behavoir.timer = showTime;
            behavoir.lifeVectory = new Vector3(0, 0.2f, 0);
        }
    }
}
