/*
 * Holds the shared scene data for cube managers and gathers the flight points on Init. Init reads
 * the start (fashe) and end (zhongdian) points under child 11 for the left side and under child 12
 * for the right side. It then calls InitSub, so subclasses can rely on Point, AnsPoint and the
 * four point lists being filled.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CubeBaseMgrData : BaseMgr
{
    public RuntimeAnimatorController[] Anims;
    public Transform Point;
    protected List<Transform> LeftStartPoses;
    protected List<Transform> RightStartPoses;
    protected List<Transform> LeftEndPoses;
    protected List<Transform> RightEndPoses;
    public Transform AnsPoint;

    public float minDuration;
    public float maxDuration;

    protected Transform Tran;

    protected AnsSysHandle ansSys;
    protected ARGameState arState;
    /// <summary>
    /// Pool of idle cubes waiting to be reused.
    /// </summary>
    protected List<GameObject> res = new List<GameObject>();
    /// <summary>
    /// Cubes currently launched.
    /// </summary>
    protected List<GameObject> resActive = new List<GameObject>();

    /// <summary>
    /// Live cubes keyed by cube id.
    /// </summary>
    protected Dictionary<short, GameObject> AnsCubes = new Dictionary<short, GameObject>();

    /// <summary>
    /// Side of the next launch; toggled on every launch.
    /// </summary>
    protected bool IsLeft = true;

    public override void Init(params object[] data)
    {
        this.Point = this.transform;
        // Looked up as a child of the main camera; used as the target when the cube root is reset.
        this.AnsPoint = Camera.main.transform.Find("CanvasPoint");
        LeftStartPoses = new List<Transform>();
        LeftEndPoses = new List<Transform>();

        //发射起始点
        Transform StartPoint1 = transform.Find("11").transform.Find("fashe");
        //终点
        Transform EndPoint1 = transform.Find("11").transform.Find("zhongdian");
        // Each child and each grandchild becomes a point. For example, two children with three
        // children each give 2 + 6 = 8 start points. Deeper levels are not read.
        for (int i = 0; i < StartPoint1.childCount; i++)
        {
            this.LeftStartPoses.Add(StartPoint1.GetChild(i));
            for (int j = 0; j < StartPoint1.GetChild(i).childCount; j++)
            {
                this.LeftStartPoses.Add(StartPoint1.GetChild(i).GetChild(j));
            }
        }

        for (int i = 0; i < EndPoint1.childCount; i++)
        {
            this.LeftEndPoses.Add(EndPoint1.GetChild(i));
            for (int j = 0; j < EndPoint1.GetChild(i).childCount; j++)
            {
                this.LeftEndPoses.Add(EndPoint1.GetChild(i).GetChild(j));
            }
        }

        RightStartPoses = new List<Transform>();
        RightEndPoses = new List<Transform>();

        //发射起始点
        Transform StartPoint2 = transform.Find("12").transform.Find("fashe");
        //终点
        Transform EndPoint2 = transform.Find("12").transform.Find("zhongdian");
        for (int i = 0; i < StartPoint2.childCount; i++)
        {
            this.RightStartPoses.Add(StartPoint2.GetChild(i));
            for (int j = 0; j < StartPoint2.GetChild(i).childCount; j++)
            {
                this.RightStartPoses.Add(StartPoint2.GetChild(i).GetChild(j));
            }
        }

        for (int i = 0; i < EndPoint2.childCount; i++)
        {
            this.RightEndPoses.Add(EndPoint2.GetChild(i));
            for (int j = 0; j < EndPoint2.GetChild(i).childCount; j++)
            {
                this.RightEndPoses.Add(EndPoint2.GetChild(i).GetChild(j));
            }
        }
        this.Tran = this.transform;
        // Runs last so InitSub sees the completed point lists.
        InitSub(data);
    }

    protected override void OnInit()
    {
    }
}
