/*
 * Data holders for answer icons: an id, a prop flag, the icon resource and the question sysids it
 * serves, plus transform and position indices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AnsUIData : AnsUIbaseData
{
    public int TranIndex;
    public int PosXIndex;
    public int PosYIndex;
}

public class AnsUIbaseData
{
    public Int16 id;
    public bool IsPropIcon;
    /// <summary>
    /// icon资源
    /// </summary>
    public IData Icon;
    /// <summary>
    /// 记录这个icon对应哪些题目（sysid） 
    /// </summary>
    public List<string> QISysid;
}
