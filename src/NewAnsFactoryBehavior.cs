/*
 * Gives the answer launcher a separate set of start points for new users. Init gathers start and
 * end lists from the 11 and 12 children under Point. Before every launch, FaShe points the
 * inherited LeftStartPoses and RightStartPoses at either the nfashe or the fashe lists, depending
 * on the user's question index, then calls the base launch. The end points are the same in both
 * modes.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;
using cn.bmob.api;
using cn.bmob.io;
using cn.bmob.http;
using cn.bmob.tools;
using iBoxDB.LocalServer;
using MobaCommon;

/// <summary>
/// 新用户答案发射工厂
/// </summary>
public class NewAnsFactoryBehavior : AnsFactoryBehavior
{
    private NewUserQIndex nqui;
    private List<Transform> _LeftStartPoses;
    private List<Transform> _RightStartPoses;
    private List<Transform> _NLeftStartPoses;
    private List<Transform> _NRightStartPoses;

    protected override void FaShe(object data)
    {
        // While GetQIndex is below NewUserAnsNum, the nfashe points are used. For example, with
        // NewUserAnsNum 3, indices 0 to 2 launch from nfashe and index 3 onward from fashe. Lists
        // are reassigned only when the reference differs.
        if (nqui.GetQIndex() < nqui.NewUserAnsNum)
        {
            if(LeftStartPoses!=_NLeftStartPoses)
            {
                LeftStartPoses = _NLeftStartPoses;
            }
            if(RightStartPoses!=_NRightStartPoses)
            {
                RightStartPoses = _NRightStartPoses;
            }
        }
        else
        {
            if(LeftStartPoses!=_LeftStartPoses)
            {
                LeftStartPoses = _LeftStartPoses;
            }
            if(RightStartPoses!=_RightStartPoses)
            {
                RightStartPoses = _RightStartPoses;
            }
        }
        base.FaShe(data);

    }

    protected override void Init()
    {
        _LeftStartPoses = new List<Transform>();///问题发射组
        LeftEndPoses = new List<Transform>();//问题运动终点
        Transform tstart = Point.Find("11").transform.Find("fashe");
        Transform tend = Point.Find("11").transform.Find("zhongdian");
        // Each list holds the direct children of its node in sibling order.
        for (int i = 0; i < tstart.childCount; i++)
        {
            _LeftStartPoses.Add(tstart.GetChild(i));
        }
        for (int i = 0; i < tend.childCount; i++)
        {
            LeftEndPoses.Add(tend.GetChild(i));
        }
        _NLeftStartPoses = new List<Transform>();
        Transform tstart1 = Point.Find("11").transform.Find("nfashe");
        for (int i = 0; i < tstart1.childCount; i++)
        {
            _NLeftStartPoses.Add(tstart1.GetChild(i));
        }
        _RightStartPoses = new List<Transform>();
        RightEndPoses = new List<Transform>();
        Transform rstart = Point.Find("12").transform.Find("fashe");
        Transform rend = Point.Find("12").transform.Find("zhongdian");
        for (int i = 0; i < rstart.childCount; i++)
        {
            _RightStartPoses.Add(rstart.GetChild(i));
        }
        for (int i = 0; i < rend.childCount; i++)
        {
            RightEndPoses.Add(rend.GetChild(i));
        }
        _NRightStartPoses = new List<Transform>();
        Transform rstart1 = Point.Find("12").transform.Find("nfashe");
        for (int i = 0; i < rstart1.childCount; i++)
        {
            _NRightStartPoses.Add(rstart1.GetChild(i));
        }
        // Assigns a fresh Tran under Point with identity local rotation and zero local offset.
        Tran = new GameObject("Tran").transform;
        Tran.parent = Point;
        Tran.localRotation = Quaternion.identity;
        Tran.localPosition = Vector3.zero;
        // FaShe reads nqui, so Init must run before the first launch.
        nqui = FindSisterManager.Instance.userSystem;
    }
}
