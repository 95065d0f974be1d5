/*
 * Drives one flying answer cube. InitSub takes its settings from the init data by runtime type
 * name. Play then loads the icon texture, enables the visuals and collider, and tweens the cube
 * linearly to its end point, disposing it when the tween finishes. UpdateInfo reacts to a hit by
 * choosing between prop, right-answer and wrong-answer outcomes through behaviour method calls.
 * Release hands the object back to its IAnsFactory pool.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class CubeBhv : BaseBhv
{
    public AnsUIbaseData ansUIData { get; private set; }
    public short id;
    private float duration;
    private Vector3 EndPos;
    private Animator Anim;
    /// <summary>
    /// When set, the end point is converted into the parent's local space and tweened with
    /// DOLocalMove.
    /// </summary>
    public bool islOCAL;
    private GameObject box;
    private Renderer render;
    
    private IAnsFactory ansFacory;

    /// <summary>
    /// Any Double, Single or Int32 becomes the flight duration, and if several numbers are passed
    /// the last one wins. The Animator and Renderer are looked up once and kept across reuse.
    /// </summary>
    protected override void InitSub(params object[] data)
    {
        if (this.Anim == null)
        {
            this.Anim = base.GetComponentInChildren<Animator>();
        }
        if (data != null)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null)
                    continue;
                switch (data[i].GetType().Name)
                {
                    case "Double":
                    case "Single":
                    case "Int32":
                        this.duration = System.Convert.ToSingle(data[i]);
                        break;
                    case "RuntimeAnimatorController":
                        this.Anim.runtimeAnimatorController = (RuntimeAnimatorController)data[i];
                        break;
                    case "Vector3":
                        this.EndPos = (Vector3)data[i];
                        break;
                    case "AnsUIbaseData":
                    case "AnsPropUIData":
                        this.ansUIData = (AnsUIbaseData)data[i];
                        break;
                }
                if (GameTool.IsEqualInterface(data[i], "IAnsFactory"))
                {
                    this.ansFacory = (IAnsFactory)data[i];
                }
            }
        }
        if (this.render == null)
        {
            this.render = this.GetComponentInChildren<Renderer>();
            // The box is the object holding the renderer; its BoxCollider is toggled to allow or
            // block hits.
            this.box = this.render.gameObject;
        }
        // Each Init restarts the flight, which is how pooled cubes are relaunched.
        this.Play();
    }

    void Play()
    {
        if (this.render == null)
        {
            this.render = this.GetComponentInChildren<Renderer>();
            this.box = this.render.gameObject;
        }
        string url;
        // Prop icons are cast to PropData and also trigger method 3029 on the box; other icons are
        // cast to BaseIconData.
        if (this.ansUIData.IsPropIcon)
        {
            url = ((PropData)this.ansUIData.Icon).url;
            GameMgr.Instacne.CallBehavoirMethod(3029, null, this.box);
        }
        else
        {
            url = ((BaseIconData)this.ansUIData.Icon).url;
        }
        // The url is used as a Resources path.
        this.render.material.mainTexture = Resources.Load<Texture>(url);
        this.render.enabled = true;
        this.box.GetComponent<BoxCollider>().enabled = true;

        // Updating with zero delta applies the newly assigned controller before the animation
        // resumes.
        Anim.Update(0);
        Anim.speed = 1;
        Tweener tween;
        if (this.islOCAL)
        {
            // Example: a parent at world (0,0,10) with no rotation or scaling turns an end point
            // of (1,2,10) into local (1,2,0).
            Vector3 vec = this.transform.parent.InverseTransformPoint(EndPos.x,
                EndPos.y,
                EndPos.z);
            tween = this.transform.DOLocalMove(vec, this.duration);
        }
        else
        {
            tween = this.transform.DOMove(new Vector3(EndPos.x,
                EndPos.y,
                EndPos.z), this.duration);
        }
        tween.SetEase(Ease.Linear);
        // Reaching the end point disposes the cube, which clears its texture, so later hits are
        // ignored in UpdateInfo.
        tween.OnComplete(this.Dispose);
        tween.Play();
    }

    /// <summary>
    /// Only the local cleanup runs; the base Dispose is not called.
    /// </summary>
    public override void Dispose()
    {
        this.m_Dispose();
    }

    public override void UpdateInfo(params object[] data)
    {
        // 存在异常处理
        if (this.render.material.mainTexture == null)
        {
            // Nothing happens for a cube whose texture was cleared by m_Dispose.
            return;
        }
        // Prop hit: reports the prop serial with 1 to method 1105, stops the cube, plays the
        // effect at 3019 plus the serial, and returns the cube to the pool half a second later.
        if (this.ansUIData.IsPropIcon)
        {
            PropData propData = (PropData)this.ansUIData.Icon;
            GameMgr.Instacne.CallBehavoirMethod(1105, null, propData.SerialNum, 1);
            NoActive();
            Invoke("Release", .5f);
            GameMgr.Instacne.CallBehavoirMethod((short)(3019 + (short)propData.SerialNum),
               null, this.box.transform);
            GameMgr.Instacne.CallBehavoirMethod(3001, null, this.box.transform);
            GameMgr.Instacne.CallBehavoirMethod(5, null);
        }
        else
        {
            BaseIconData tmp = (BaseIconData)this.ansUIData.Icon;
            bool IsRight = ARFacade.Instance.IsAns(tmp.Name);
            // Right answer: the cube is frozen in place and its id is sent through the factory's
            // RequireRight.
            if (IsRight)
            {
                NoActive();
                this.ansFacory.RequireRight(id);
                GameMgr.Instacne.CallBehavoirMethod(5, null);
            }
            else
            {
                // Wrong answer: method 3008 and the -1 comfort change through 2101 run only in
                // local play; the remaining effects run in both modes.
                if (!GameMgr.Instacne.IsRemote)
                {
                    GameMgr.Instacne.CallBehavoirMethod(3008, null);
                    // 掉说舒适度
                    GameMgr.Instacne.CallBehavoirMethod(2101, null, -1);
                }
                GameMgr.Instacne.CallBehavoirMethod(3002, null, this.box.transform);
                GameMgr.Instacne.CallBehavoirMethod(2010, null);
                GameMgr.Instacne.CallBehavoirMethod(3, null);
            }
        }
    }

    /// <summary>
    /// Plays the shared 3001 effect plus 3040 or 3041 depending on isbule, then releases the cube
    /// after 0.5 s.
    /// </summary>
    public void m_Destroy(bool isbule = true)
    {
        GameMgr.Instacne.CallBehavoirMethod(3001, null, this.box.transform);
        if (isbule)
        {
            GameMgr.Instacne.CallBehavoirMethod(3040, null, this.box.transform);
        }
        else
        {
            GameMgr.Instacne.CallBehavoirMethod(3041, null, this.box.transform);
        }
        Invoke("Release", .5f);
    }


    /// <summary>
    /// Called by name through Invoke; the factory's ResCube pools the object and disposes the cube.
    /// </summary>
    private void Release()
    {
        this.ansFacory.ResCube(this.gameObject);
    }

    /// <summary>
    /// The tween is only paused here; m_Dispose kills it later.
    /// </summary>
    private void NoActive()
    {
        //关闭动画
        this.Anim.speed = 0;
        //关闭tween
        this.transform.DOPause();
        //关闭碰撞
        this.box.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Kills the tween without completing it, so OnComplete does not call Dispose again. It then
    /// hides the cube, clears its texture and disposes every BaseBhv and UIBase found on the box's
    /// direct children.
    /// </summary>
    private void m_Dispose()
    {
        //关闭tween
        this.transform.DOKill(false);
        //关掉render
        this.render.enabled = false;
        //关闭材质
        this.render.material.mainTexture = null;
        //获取所有子物体所含有的的BHV和UIBASE
        int count = this.box.transform.childCount;
        // Targets are gathered first and disposed in a second loop, so no disposal runs while the
        // child indices are being walked.
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            BaseBhv bhv = this.box.transform.GetChild(i).GetComponent<BaseBhv>();
            UIBase ui = this.box.transform.GetChild(i).GetComponent<UIBase>();
            if (bhv != null)
            {
                list.Add(bhv.gameObject);
            }
            if (ui != null)
            {
                list.Add(ui.gameObject);
            }
        }
        //循环关闭
        for (int i = 0; i < list.Count; i++)
        {
            BaseBhv bhv = list[i].GetComponent<BaseBhv>();
            UIBase ui = list[i].GetComponent<UIBase>();
            if (bhv != null)
            {
                bhv.Dispose();
            }
            if (ui != null)
            {
                ui.Dispose();
            }
        }
    }
}
