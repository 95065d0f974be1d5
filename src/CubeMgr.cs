/*
 * Concrete cube manager that also serves as the IAnsFactory the cubes report back to. It opens a
 * new answer round on each Startqd and recycles cubes from rounds older than the latest three.
 * Cubes return to the pool through ResCube, which every clearing path here goes through. Behaviour
 * methods 5008, 2200, 5012 and 5013 clear all cubes, set flight times, reset the cube root's pose
 * and apply the auto-answer marker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CubeMgr : CubeBaseMgr,IAnsFactory
{
    /// <summary>
    /// The base InitSub must run first because it sets ansSys.
    /// </summary>
    protected override void InitSub(params object[] data)
    {
        base.InitSub(data);
        this.ansSys.AddCallback(AnsStaus.Startqd, (obj) =>
        {
            AnsStart();
        });
    }


    /// <summary>
    /// Example: after the fifth Startqd the keys are 1 to 5. Since more than three exist, i runs
    /// from 1 down to 0, so rounds 2 and 1 are recycled and rounds 3, 4 and 5 are kept. Round lists
    /// are emptied but never removed from the dictionary, so later starts walk all older rounds
    /// again.
    /// </summary>
    protected void AnsStart()
    {
        currentqdIndex++;
        this.qdCubeIds[currentqdIndex] = new List<short>();
        List<int> qds = new List<int>(this.qdCubeIds.Keys);
        qds.Sort((x, y) =>
        {
            return x.CompareTo(y);
        });
        if (qdCubeIds.Count > 3)
        {
            for (int i = qds.Count - 4; i >= 0; i--)
            {
                if (qds[i] != currentqdIndex)
                {
                    // Walks backwards because ResCube removes the id from this same list.
                    for (int j = qdCubeIds[qds[i]].Count - 1; j >= 0; j--)
                    {
                        short id = qdCubeIds[qds[i]][j];
                        if (AnsCubes.ContainsKey(id))
                        {
                            ResCube(AnsCubes[id]);
                        }
                    }
                }
            }
        }
        Debug.Log("开始");
    }


    /// <summary>
    /// Recycles every live cube whose icon name is the current answer.
    /// </summary>
    public void ClearPreQICON()
    {
        // Keys are copied first because ResCube removes entries from AnsCubes.
        List<short> ids = new List<short>(this.AnsCubes.Keys);
        for (int i = 0; i < ids.Count; i++)
        {
            CubeBhv cube = this.AnsCubes[ids[i]].GetComponent<CubeBhv>();
            if (ARFacade.Instance.IsAns((string)cube.ansUIData.Icon.GetValue("Name")))
            {
                ResCube(this.AnsCubes[ids[i]]);
            }
        }
    }

    public void ClearICON()
    {
        // Walks backwards because each ResCube removes the cube from resActive.
        for (int i = resActive.Count - 1; i >= 0; i--)
        {
            ResCube(resActive[i]);
        }
    }

    /// <summary>
    /// Ignores null objects and objects without a CubeBhv. The Contains checks mean a repeated call
    /// for the same cube does not add duplicates to the lists.
    /// </summary>
    public  void ResCube(GameObject go)
    {
        if(go==null)
        {
            return;
        }
        CubeBhv cube = go.GetComponent<CubeBhv>();
        if(cube==null)
        {
            return;
        }
        //重新加入池中
        if (!res.Contains(go))
        {
            res.Add(go);
        }
        if (resActive.Contains(go))
        {
            resActive.Remove(go);
        }
        if (this.AnsCubes.ContainsValue(go))
        {
            this.AnsCubes.Remove(cube.id);
        }
        // The id is removed from every round's list, not just the current one.
        foreach (var q in this.qdCubeIds)
        {
            if (q.Value.Contains(cube.id))
            {
                q.Value.Remove(cube.id);
            }
        }

        go.transform.parent = ResGo;
        // Dispose kills the tween and clears the texture, so a pooled cube ignores hits until it
        // is relaunched.
        cube.Dispose();
    }

    public bool AnsIsExist(short id)
    {
        return AnsCubes.ContainsKey(id);
    }

    /// <summary>
    /// Returns the id of the first right-answer cube met while enumerating AnsCubes, or 0 if none
    /// is found.
    /// </summary>
    public short ReturnFirstAnsCube()
    {
        short _ansId = 0;
        foreach (var item in AnsCubes)
        {
            CubeBhv cube = item.Value.GetComponent<CubeBhv>();
            string name = (string)cube.ansUIData.Icon.GetValue("Name");
            if (ARFacade.Instance.IsAns(name))
            {
                _ansId = item.Key;
                break;
            }
        }
        return _ansId;
    }


    /// <summary>
    /// The entry is removed now so the cube counts as gone at once; m_Destroy plays the effects,
    /// and the cube returns to the pool through Release half a second later.
    /// </summary>
    public void ResAnsCube(short id, bool isbule = true)
    {
        if (AnsCubes.ContainsKey(id))
        {
            CubeBhv cube = AnsCubes[id].GetComponent<CubeBhv>();
            AnsCubes.Remove(id);
            cube.m_Destroy(isbule);
        }
    }

    /// <summary>
    /// Local play expects an IData whose mintimer and maxtimer are boxed doubles; remote play
    /// expects the data itself to be a boxed double. Unboxing any other type throws.
    /// </summary>
    public void SetCubeFlyTime(object data)
    {
        if (!GameMgr.Instacne.IsRemote)
        {
            IData sdata = (IData)data;
            this.minDuration = (float)(double)sdata.GetValue("mintimer");
            this.maxDuration = (float)(double)sdata.GetValue("maxtimer");
        }
        else
        {
            this.FlyTimer = (float)(double)data;
        }
    }

    protected override void InitID()
    {
        IDs.Add(5008);
        IDs.Add(2200);
        IDs.Add(5012);
        IDs.Add(5013);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        object callbackData = null;
        switch (id)
        {
            //清除现存所有icon
            case 5008:
                this.ClearICON();
                break;
            case 2200:
                this.SetCubeFlyTime(data[0]);
                break;
            case 5012:
                SetZero();
                break;
            case 5013:
                PlayAutoEFF();
                break;
        }
        if (BS != null)
        {
            BS.BehaviorData = callbackData;
        }
    }

    /// <summary>
    /// Falls back to RemoteRequireMgr.Instance when no IRequireInfoHandle came with the init data.
    /// </summary>
    public void RequireRight(short id)
    {
        (GAM ?? RemoteRequireMgr.Instance).RequireRight(id);
    }


    /// <summary>
    ///  初始化    
    ///  1. 充值Root盘旋和方向
    ///  2. 重置收发射起始位置
    /// </summary>
    public void SetZero()
    {
        // GYLimite on the parent is turned off while the parent is moved to AnsPoint. After 0.1 s
        // the local yaw is set to -180 with x zeroed and z kept, and GYLimite is turned back on.
        this.Point.parent.GetComponent<GYLimite>().enabled = false;
        this.Point.parent.position = this.AnsPoint.position;
        this.Point.rotation = this.AnsPoint.rotation;
        RunMethod(.1f, () => {
            this.Point.localEulerAngles = new Vector3(0, -180f, this.Point.localEulerAngles.z);
            this.Point.parent.GetComponent<GYLimite>().enabled = true;
        });
    }
}
