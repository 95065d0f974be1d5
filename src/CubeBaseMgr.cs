/*
 * Spawns the answer cubes that fly across the scene when the answer system raises FaSheICON, and
 * tracks them per answer round. InitSub pulls its collaborators out of the init data, registers
 * with ARFacade and builds the Res and Active parents under Point. Each FasheICON alternates
 * between left and right paths, reuses a pooled cube or loads a new one, and records it in
 * AnsCubes and in the current round's id list. It then starts the cube's flight. While the
 * auto-answer prop is active, cubes carrying the right answer are marked through method 3003.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public abstract class CubeBaseMgr : CubeBaseMgrData
{
    protected Transform ResGo;  //保存没有正确回答并不再用的立方体
    protected Transform ActiveGo;   //保存正在被使用的立方体

    /// <summary>
    /// Request handler found by interface in the init data; it may stay null.
    /// </summary>
    protected IRequireInfoHandle GAM;
    protected int currentqdIndex;
    /// <summary>
    /// Maps a round index to the ids of cubes launched during that round.
    /// </summary>
    protected Dictionary<int, List<short>> qdCubeIds;

    /// <summary>
    /// Flight time in seconds used when the game is remote; local play picks a random duration
    /// instead.
    /// </summary>
    protected float FlyTimer = 65f;

    protected override void OnInit()
    {
    }

    /// <summary>
    /// Matches init objects by base type or interface name, so subclasses are accepted; ansSys must
    /// be among them, since its callback is added below.
    /// </summary>
    protected override void InitSub(params object[] data)
    {
        if (data != null)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null)
                    continue;
                if (GameTool.IsEqualBaseType(data[i], "AnsSysHandle"))
                {
                    ansSys = (AnsSysHandle)data[i];
                }
                if (GameTool.IsEqualBaseType(data[i], "ARGameState"))
                {
                    arState = (ARGameState)data[i];
                }
                if (GameTool.IsEqualInterface(data[i], "IRequireInfoHandle"))
                {
                    this.GAM = (IRequireInfoHandle)data[i];
                }
            }
        }

        // Starts at round 0 with no list for it. FasheICON needs a list for currentqdIndex, so a
        // round list has to be created (CubeMgr does this on Startqd) before the first launch.
        currentqdIndex = 0;
        this.qdCubeIds = new Dictionary<int, List<short>>();
        ARFacade.Instance.Register(this);
        ResGo = new GameObject("Res").transform;
        ResGo.parent = this.Point;
        ResGo.localPosition = Vector3.zero;
        ResGo.localScale = Vector3.one;
        ResGo.localRotation = Quaternion.identity;

        ActiveGo = new GameObject("Active").transform;
        ActiveGo.parent = this.Point;
        ActiveGo.localPosition = Vector3.zero;
        ActiveGo.localScale = Vector3.one;
        ActiveGo.localRotation = Quaternion.identity;

        ansSys.AddCallback(AnsStaus.FaSheICON, FasheICON);
        if (this.InitCallBack != null)
        {
            InitCallBack();
        }
    }

    /// <summary>
    /// IsLeft flips on each call, so launches go left, right, left and so on, each with a random
    /// start and end point on that side.
    /// </summary>
    protected void FasheICON(object data)
    {
        Transform StartPoint;
        Transform EndPoint;

        if (IsLeft)
        {
            //发射起始点
            StartPoint = LeftStartPoses[UnityEngine.Random.Range(0, LeftStartPoses.Count)];
            //终点
            EndPoint = LeftEndPoses[UnityEngine.Random.Range(0, LeftEndPoses.Count)];
            IsLeft = false;
        }
        else
        {
            //发射起始点
            StartPoint = RightStartPoses[UnityEngine.Random.Range(0, RightStartPoses.Count)];
            //终点
            EndPoint = RightEndPoses[UnityEngine.Random.Range(0, RightEndPoses.Count)];
            IsLeft = true;
        }

        AnsUIbaseData da = (AnsUIbaseData)data;

        //添加正在使用的立方体
        GameObject objbox;
        // Reuses the first pooled cube if there is one; otherwise a new one is instantiated from
        // the box_1 resource.
        if (res.Count == 0)
        {
            objbox = Instantiate(Resources.Load<GameObject>("box_1"), StartPoint.position, StartPoint.rotation);
            objbox.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            objbox = res[0];
            res.Remove(objbox);
            objbox.SetActive(true);
        }
        objbox.transform.parent = this.ActiveGo;
        CubeBhv cube = objbox.GetComponent<CubeBhv>();
        cube.id = da.id;
        objbox.transform.rotation = StartPoint.rotation;
        objbox.transform.position = StartPoint.position;

        objbox.transform.position = new Vector3(StartPoint.position.x, StartPoint.position.y, StartPoint.position.z);
        if (!resActive.Contains(objbox))
        {
            resActive.Add(objbox);
        }
        // A new cube whose id is already present replaces the earlier entry in AnsCubes.
        this.AnsCubes[cube.id] = objbox;
        this.qdCubeIds[currentqdIndex].Add(cube.id);
        float dur = this.FlyTimer;
        // Example: with minDuration 4 and maxDuration 8, a local launch lasts somewhere from 4 to
        // 8 seconds, while every remote launch takes FlyTimer.
        if (!GameMgr.Instacne.IsRemote)
        {
            dur = Random.Range(this.minDuration, this.maxDuration);
        }
        cube.Init(EndPoint.position, Anims[Random.Range(0, Anims.Length)],
          dur, da, this);

        // 设置自动拉砖Icon
        if (arState.GetPropState().Contains(AutoAnsPropHandle.PNumber))
        {
            if (ARFacade.Instance.IsAns((string)da.Icon.GetValue("Name")))
            {
                this.CallBehavoirMethod(3003, null, objbox.transform.GetChild(0));
            }
        }
    }

    protected override void RegistBhv(string type, BaseBhv bhv)
    {
    }

    /// <summary>
    /// Applies the same auto-answer marker to every live cube that holds the right answer, covering
    /// cubes already in flight.
    /// </summary>
    protected void PlayAutoEFF()
    {
        List<GameObject> ans = new List<GameObject>(this.AnsCubes.Values);
        for (int i = 0; i < ans.Count; i++)
        {
            CubeBhv cube = ans[i].GetComponent<CubeBhv>();
            if (cube != null)
            {
                if (ARFacade.Instance.IsAns((string)cube.ansUIData.Icon.GetValue("Name")))
                {
                    this.CallBehavoirMethod(3003, null, ans[i].transform.GetChild(0));
                }
            }
        }
    }
}
