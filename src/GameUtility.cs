/*
 * Finds a child Transform under a root by bare name or slash path at any depth, trying three ways
 * in order. First it tries a path that starts with the root's own name. Next it looks for the
 * first child anywhere whose name matches the first segment and under which the rest of the path
 * resolves. Last it uses Transform.Find with the path, stripped of the root name when present. The
 * generic overload returns the T component on the found child, or null.
 */
using UnityEngine;

public static class GameUtility
{
    /// <summary>
    /// 在 root 下按名字或 "a/b" 路径深找子物体（路径也可从 root 自己的名字开始），找不到返回 null
    /// </summary>
    public static Transform FindDeepChild(GameObject root, string nameOrPath)
    {
        if (root == null || string.IsNullOrEmpty(nameOrPath))
            return null;
        Transform parent = root.transform;
        string[] names = nameOrPath.Split('/');
        // For root "Canvas" and path "Canvas/Panel/Button", names[0] matches, so the search starts
        // at Panel directly under the root; a one-segment path never counts as starting from the
        // root.
        bool fromRoot = names.Length > 1 && names[0] == parent.name;
        Transform t = null;
        if (fromRoot)
            t = FindPath(parent, names, 1);
        if (t == null)
            t = FindDeep(parent, names);
        if (t == null)
            t = parent.Find(fromRoot ? nameOrPath.Substring(names[0].Length + 1) : nameOrPath);
        return t;
    }

    public static T FindDeepChild<T>(GameObject root, string nameOrPath) where T : Component
    {
        Transform t = FindDeepChild(root, nameOrPath);
        if (t == null)
            return null;
        return t.GetComponent<T>();
    }

    // 逐层查找 parent 下的所有子物体，名字等于 names[0] 且后面的路径也在的那个
    static Transform FindDeep(Transform parent, string[] names)
    {
        foreach (Transform child in parent)
        {
            if (child.name == names[0])
            {
                Transform t = FindPath(child, names, 1);
                if (t != null)
                    return t;
            }
        }
        foreach (Transform child in parent)
        {
            Transform t = FindDeep(child, names);
            if (t != null)
                return t;
        }
        return null;
    }

    // 从 parent 开始按 names[index..] 逐级找直接子物体
    static Transform FindPath(Transform parent, string[] names, int index)
    {
        if (index >= names.Length)
            return parent;
        foreach (Transform child in parent)
        {
            if (child.name == names[index])
            {
                Transform t = FindPath(child, names, index + 1);
                if (t != null)
                    return t;
            }
        }
        return null;
    }
}
