/*
 * Pools and launches answer icon boxes, driven entirely by events registered on GameFacade in
 * m_Start. FaShe takes a box from the idle list res or instantiates a new one, records it in
 * resActive, and flies it from a random start point to a random end point, switching between the
 * left and right groups on each call. AddRes moves a finished box back into res and hides it, and
 * ClearObjs disposes every active box that is not already pooled. PlayAutoEff and PlayAutoAns look
 * up the question's Anss list and act on the active boxes whose icon name appears in it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Events;

public class AnsFactoryBehavior : UIBase
{
    protected Transform Point;//游戏中心点

    protected Transform AnsPoint; //动画物品显示点

    protected List<Transform> LeftStartPoses;//发射点
    protected List<Transform> RightStartPoses;//发射点
    protected List<Transform> LeftEndPoses;//终点
    protected List<Transform> RightEndPoses;//终点
    public RuntimeAnimatorController[] Anims;

    /// <summary>
    /// Idle boxes ready for reuse; AddRes deactivates every box it puts here.
    /// </summary>
    List<GameObject> res = new List<GameObject>();
    /// <summary>
    /// Boxes handed out by FaShe and not yet returned. FaShe and AddRes each take a box out of one
    /// list before putting it in the other.
    /// </summary>
    List<GameObject> resActive = new List<GameObject>();
    protected Transform Tran;
    protected GameFacade GSM;

    /// <summary>
    /// Flipped on every FaShe call, so consecutive boxes start from opposite sides.
    /// </summary>
    protected bool IsLeft = true;
    public override void m_Start()
    {
        // AnsPoint and Point must be found before Init, which reads Point's children, and before
        // the SetZero call at the end.
        AnsPoint = Camera.main.transform.Find("CanvasPoint");
        Point = GameObject.Find("CubePoint").transform;
        GSM = GameFacade.Instance;
        Init();
        GSM.registerEvent("ADDRES", AddRes);
        GSM.registerEvent("FasheIcon", FaShe);
        GSM.registerEvent("UpdateFashePosition", SetZero);
        GSM.registerEvent("ClearAnsIcons", ClearObjs);
        GSM.registerEvent("AutoAnsQD",PlayAutoEff);
        GSM.registerEvent("AUTOANS",PlayAutoAns);

        // Aligns the launch area with the camera point once at start; SetZero also runs whenever
        // UpdateFashePosition is dispatched.
        SetZero(null);
    }

    protected virtual void FaShe(object data)
    {
        // data must be an AnsUIbaseData; it is handed to the box's Play once the flight path is
        // set.
        AnsUIbaseData ansData = (AnsUIbaseData)data;
        GameObject obj;
        otherAnsUIbehavior UIbehavior;
        // Pool empty: a new box is made from the box prefab under Tran, so it follows Point's
        // placement.
        if (res.Count == 0)
        {
            obj = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("box"));
            UIbehavior = obj.AddComponent<otherAnsUIbehavior>();

            obj.transform.parent = Tran;
            obj.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            obj = res[0];
            res.Remove(obj);
            obj.SetActive(true);
            UIbehavior = obj.GetComponent<otherAnsUIbehavior>();
        }
        // The Contains guard keeps a box from being listed twice.
        if (!resActive.Contains(obj))
        {
            resActive.Add(obj);
        }


        Transform StartPos, EndPos;
        // Example: the first call uses the left lists and sets IsLeft false, the second uses the
        // right lists, and the third goes left again. Each list must hold at least one point, or
        // the random index is out of range.
        if (IsLeft)
        {
            StartPos = LeftStartPoses[UnityEngine.Random.Range(0, LeftStartPoses.Count)];
            EndPos = LeftEndPoses[UnityEngine.Random.Range(0, LeftEndPoses.Count)];
            IsLeft = false;
        }
        else
        {
            StartPos = RightStartPoses[UnityEngine.Random.Range(0, RightStartPoses.Count)];
            EndPos = RightEndPoses[UnityEngine.Random.Range(0, RightEndPoses.Count)];
            IsLeft = true;
        }

        // The box takes the start point's rotation; the behavior gets both points as world
        // positions.
        obj.transform.rotation = StartPos.rotation;
        UIbehavior.StartPos = StartPos.position;
        UIbehavior.EndPos = EndPos.position;
        // The Animator is looked up once per box and kept on the behavior for later launches.
        if (UIbehavior.Anim == null)
        {
            UIbehavior.Anim = obj.GetComponentInChildren<Animator>();
        }
        // Anims must hold at least one controller; each launch picks one at random.
        UIbehavior.Anim.runtimeAnimatorController = Anims[UnityEngine.Random.Range(0, Anims.Length)];
        UIbehavior.duration = GSM.IconFlyTimer;
        UIbehavior.Play(ansData);

        // While auto answering runs, a box whose icon name is in the current question's Anss list
        // gets AutoAnsEff for its yuanbox child as soon as it launches.
        if (PropAutoAns.AutoAnsRun)
        {
            string qd = GameFacade.Instance.GetCurrentqd();
            IData questionTb = (IData)GameFacade.Instance.GETTableData("QuestionT", qd);
            System.Collections.ArrayList Anss = (System.Collections.ArrayList)questionTb.GetValue("Anss", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            string arkaIconName = UIbehavior.GetIconName();
            if (Anss.Contains(arkaIconName))
            {
                GameFacade.Instance.dispatchEvent("AutoAnsEff", new object[] { obj.transform.Find("yuanbox") });

            }
        }

    }

    protected virtual void Init()
    {
        LeftStartPoses = new List<Transform>();
        LeftEndPoses = new List<Transform>();
        // Point needs children 11 and 12, each with fashe and zhongdian children; the points are
        // their children, in hierarchy order.
        Transform t_start = Point.Find("11").transform.Find("fashe");
        Transform t_end = Point.Find("11").transform.Find("zhongdian");
        for (int i = 0; i < t_start.childCount; i++)
        {
            LeftStartPoses.Add(t_start.GetChild(i));
        }
        for (int i = 0; i < t_end.childCount; i++)
        {
            LeftEndPoses.Add(t_end.GetChild(i));
        }

        RightStartPoses = new List<Transform>();
        RightEndPoses = new List<Transform>();
        Transform t_start2 = Point.Find("12").transform.Find("fashe");
        Transform t_end2 = Point.Find("12").transform.Find("zhongdian");
        for (int i = 0; i < t_start2.childCount; i++)
        {
            RightStartPoses.Add(t_start2.GetChild(i));
        }
        for (int i = 0; i < t_end2.childCount; i++)
        {
            RightEndPoses.Add(t_end2.GetChild(i));
        }

        // Container for all spawned boxes, at Point's origin with no local rotation.
        Tran = new GameObject("Tran").transform;
        Tran.parent = Point;
        Tran.localRotation = Quaternion.identity;
        Tran.localPosition = Vector3.zero;
    }

    public void SetZero(object data)
    {
        // Moves Point's parent so Point sits at the camera point, then copies that point's
        // rotation onto Point.
        Point.parent.position = AnsPoint.position;
        Point.rotation = AnsPoint.rotation;

        // The callback passed with 0.1f clears Point's local x and y angles and keeps only the z
        // angle.
        GlobalUIManager.Instance.StartIEMethod(0.1f, new UnityAction(delegate {
            Point.localEulerAngles = new Vector3(0,0,Point.localEulerAngles.z);
        }));

    }

    private void AddRes(object data)
    {
        GameObject obj = (GameObject)data;
        // A returned box leaves resActive and joins res once; returning the same box again changes
        // nothing.
        if (resActive.Contains(obj))
        {
            resActive.Remove(obj);
        }
        if (!res.Contains(obj))
        {
            res.Add(obj);
            obj.SetActive(false);
        }

    }

    private void ClearObjs(object data)
    {
        // The loop walks a copy because it removes entries from resActive. Disposed boxes leave
        // resActive but are not added to res.
        GameObject[] resActives = resActive.ToArray();
        for (int i = 0; i < resActives.Length; i++)
        {
            if (!res.Contains(resActives[i]))
            {
                this.resActive.Remove(resActives[i]);
                resActives[i].GetComponent<AnsUIBaseBehavior>().Dispose();
            }
        }
    }

    private void PlayAutoEff(object data)
    {

        string qd = (string)data;
        IData questionTb = (IData)GameFacade.Instance.GETTableData("QuestionT", qd);
        System.Collections.ArrayList Anss = (System.Collections.ArrayList)questionTb.GetValue("Anss", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

        for (int i = 0; i < resActive.Count; i++)
        {
            otherAnsUIbehavior uIbehavior = resActive[i].GetComponent<otherAnsUIbehavior>();

            // A box whose yuanbox already has an eff_auto child is skipped, so the effect is not
            // requested again for a box that already shows it.
            Transform eff_auto = resActive[i].transform.Find("yuanbox").Find("eff_auto");
            if (eff_auto != null)
            {
                continue;

            }
            string arkaIconName = uIbehavior.GetIconName();
            if (Anss.Contains(arkaIconName))
            {
                GameFacade.Instance.dispatchEvent("AutoAnsEff", new object[] { resActive[i].transform.Find("yuanbox") });

            }

        }

    }

    public void PlayAutoAns(object data)
    {

        string qd = (string)data;
        IData questionTb = (IData)GameFacade.Instance.GETTableData("QuestionT", qd);
        System.Collections.ArrayList Anss = (System.Collections.ArrayList)questionTb.GetValue("Anss", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

        for (int i = 0; i < resActive.Count; i++)
        {
            otherAnsUIbehavior uIbehavior = resActive[i].GetComponent<otherAnsUIbehavior>();

            string arkaIconName = uIbehavior.GetIconName();
            // Each matching active box runs its click effect as if it had been clicked; data is
            // the question key given to GETTableData.
            if (Anss.Contains(arkaIconName))
            {
                uIbehavior.PlayClickEff();//主动点击

            }

        }
    }
}
