/*
 * Matches recognised text against up to five keywords. Result shows on _recLabel the matching
 * keyword and on _yuYingLabel the title followed by the full text. Start loads the default
 * keywords, passes a sample sentence through Result, and binds the Android plugin only when
 * openXunFeiYuYing is set. OnClick calls that plugin, so it needs the flag on.
 */
using System;
using UnityEngine;


public class YuYingManager : MonoBehaviour
{

    public string yuYingTitle = "比利听到您说：";

    private string[] _animationNames = new string[5];

    private string[] tempStrs = new string[5] { "待机", "飞翔", "跑步", "开炮", "唱歌" };


    public UILabel _yuYingLabel;

	public UILabel _recLabel;

	public UILabel text;



    public bool openXunFeiYuYing;

    string ceshi = "我们飞翔在天空中";

    private AndroidJavaObject currentActivity;
    private AndroidJavaObject instance;

    // Use this for initialization
    void Start()
    {
        

        InitAnimationNames(tempStrs);

        // Traced: the sample contains keywords 1 and 3 of tempStrs. The loop keeps overwriting
        // _recLabel, so it ends on keyword 3, the last match in array order.
        Result("我们飞翔在开炮天空中");


        if (openXunFeiYuYing==true)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            using (AndroidJavaClass mainjc = new AndroidJavaClass("com.priralix.voicetest.MainActivity"))
            {
                //一定要调用静态方法instance才能拿到对象
                instance = mainjc.CallStatic<AndroidJavaObject>("instance");
                instance.Call("setContext", currentActivity);
            }
        }
    }

    /// <summary>
    /// Copies at most five entries, and extra input is ignored. With fewer than five, the remaining
    /// slots stay null, and Result then throws on Contains(null).
    /// </summary>
    public void InitAnimationNames(string[] strs)
    {
        if (strs != null)
        {
            for (int i = 0; i < strs.Length; i++)
            {
                if (i < _animationNames.Length)
                {
                    _animationNames[i] = strs[i];
                    // Logging is switched on around each entry and off again, so
                    // ValnoniaDebug.EnableDebug always ends false after a copy, whatever it was
                    // before.
                    ValnoniaDebug.EnableDebug = true;
                    ValnoniaDebug.Log(_animationNames[i]);
                    ValnoniaDebug.Log(_animationNames.Length);

                    if (ceshi.Contains(_animationNames[i]))
                    {
                        ValnoniaDebug.Log(50, "?", "包括 飞翔");
                    }

                    ValnoniaDebug.EnableDebug = false;
                }
            }
        }
    }

    /// <summary>
    /// str must be non-null. When no keyword matches, _recLabel keeps its previous text.
    /// </summary>
    public void Result(string str)
    {

        if (_animationNames != null)
        {
            for (int i = 0; i < _animationNames.Length; i++)
            {

                if (str.Contains(_animationNames[i]))
                {
                    _recLabel.text = _animationNames[i];
                }
            }
        }
        

        _yuYingLabel.text = yuYingTitle;
        _yuYingLabel.text += str;
    }

    public void OnClick()
    {


        _yuYingLabel.text = "valnonia";

        // instance is set only when openXunFeiYuYing was true at Start; otherwise this call
        // throws.
        instance.Call("StartActivity1");
    }

    public void BeginOfSpeech(string str)
    {
        _yuYingLabel.text = str;
    }

    public void EndOfSpeech(string str)
    {
        _yuYingLabel.text = str;
    }

    public void Init(string str)
    {
        _yuYingLabel.text = str;
    }

}
