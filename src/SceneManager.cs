/*
 * Moves between scenes through the loading screen. Each LoadScene first pushes the current scene
 * on a stack, so LoadLastScene can pop back to it. A pop pushes nothing, so going back repeatedly
 * walks down the stack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景切换：记下来时的场景，经加载界面（AsynLoading）进入目标场景
/// </summary>
public static class SceneManager
{
    /// <summary>
    /// 加载场景要去的场景名
    /// </summary>
    public static string loadingScene;

    static Stack<string> lastScenes = new Stack<string>();

    public static void LoadScene(string name)
    {
        lastScenes.Push(Application.loadedLevelName);
        Load(name);
    }

    public static void LoadLastScene()
    {
        if (lastScenes.Count == 0)
        {
            ValnoniaDebug.Log("没有上一个场景");
            return;
        }
        Load(lastScenes.Pop());
    }

    static void Load(string name)
    {
        loadingScene = name;
        AsynLoading.LoadScene(name);
    }
}
