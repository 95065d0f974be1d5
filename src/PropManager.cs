/*
 * Plays the game's feedback effects. EFFMgr holds three behaviours assigned by type name and
 * passes Init and UpdateInfo on to them. CubeEffBhv, UIEffBhv and RGetCoinsEffBhv answer numeric
 * method IDs by playing AnsEffect objects loaded from Resources/AnsEffect. The state and Sd
 * behaviours take a list of active prop indices in UpdateInfo and show, hide or replay particles
 * for one index. GPEffUIBhv and TIMEGPEffUIBhv move an object along a three-point DOTween curve
 * and, once it finishes, call a method ID on GameMgr.Instacne.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Answers ids 3001 to 3003 by playing effects at the Transform passed as data[0]; for 3001 the
/// colour pair depends on which prop indices ARGameState reports.
/// </summary>
public class CubeEffBhv:BaseBhv{
    AnsEffect hong;
    AnsEffect huang;
    AnsEffect lan;
    AnsEffect laneffect;
    AnsEffect hongeffect;
    AnsEffect huangeffect;
    AnsEffect wrongeff;
    AnsEffect autoff;
    ARGameState gstate;
    protected override void InitSub(params object[] data)
    {
        // Picks the ARGameState out of the init data and skips null entries; one must be supplied
        // before id 3001 is called, since that case reads gstate.
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] == null)
            {
                continue;
            }
            if (GameTool.IsEqualClass(data[i], "ARGameState"))
            {
                gstate = (ARGameState)data[i];
            }
        }
        // Each effect is built once here and parented under the scene root, and later calls reuse
        // these instances.
        wrongeff = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_hong"), transform.root);
        lan = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_lan"), transform.root);
        hong = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_cheng"), transform.root);
        huang = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_huang"), transform.root);
        laneffect = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_baodian_lan"), transform.root);
        hongeffect = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_baodian_hong"), transform.root);
        huangeffect = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_baodian_huang"), transform.root);
        autoff = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_auto-1"), transform.root);
    }
    public override void UpdateInfo(params object[] data)
    {

    }
    /// <summary>
    /// Matches the three cases CallMethod handles.
    /// </summary>
    protected override void InitID()
    {
        IDs.Add(3003);
        IDs.Add(3001);
        IDs.Add(3002);
    }
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        object obj = null;
        switch (id)
        {
            case 3001:
                Transform trans = (Transform)data[0];
                // The checks run in priority order: index 0, then DoubleCoins, then FiveCoins.
                // Only the first match plays, so a state holding both FiveCoins and DoubleCoins
                // plays the huang pair. When none is active nothing plays.
                if (gstate.GetPropState().Contains(0))
                {
                    laneffect.Play(trans, trans);
                    lan.Play(trans, trans);
                }
                else if (gstate.GetPropState().Contains(DoubleCoinsPropHandle.PNumber))
                {
                    huangeffect.Play(trans, trans);
                    huang.Play(trans, trans);
                }
                else if (gstate.GetPropState().Contains(FiveCoinsPropHandle.PNumber))
                {
                    hongeffect.Play(trans, trans);
                    hong.Play(trans, trans);

                }
                break;
            case 3002:
                trans = (Transform)data[0];
                wrongeff.Play(trans, trans);
                break;
            case 3003:
                trans = (Transform)data[0];
                autoff.Play(trans, trans);
                break;

        }
        // obj is never assigned, so the caller's BehaviorData is always reset to null.
        if(BS!=null)
        BS.BehaviorData =obj;
    }
}
/// <summary>
/// Sets Pindex to DoubleCoinsPropHandle.PNumber, so the inherited upward arc ends by calling 3009
/// plus that index.
/// </summary>
public class DCoinsGPEffUIBhv : TIMEGPEffUIBhv
{
    public override void m_Start()
    {
        Pindex = DoubleCoinsPropHandle.PNumber;
    }
    protected override void m_Dispose()
    {
        GameMgr.Instacne.CallBehavoirMethod((short)(3009 + (short)Pindex));
    }
}
/// <summary>
/// Holds the three effect behaviours that RegistBhv assigns by type name and passes Init and
/// UpdateInfo on to them.
/// </summary>
public class EFFMgr : BaseMgr
{
    BaseBhv UIeff { get; set; }
    BaseBhv Cubeeff { get; set; }
    BaseBhv battereff { get; set; }
    protected override void InitSub(params object[] data)
    {
        // All three slots must be registered before InitSub runs. They receive the same data, even
        // a null array, because the null check comes after these calls.
        UIeff.Init(data);
        Cubeeff.Init(data);
        battereff.Init(data);
        if (data == null)
        {
            return;
        }
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] == null)
            {
                continue;
            }
            // Every ARFacade found in the data gets this manager registered with it.
            if (GameTool.IsEqualClass(data[i],"ARFacade"))
            {
                ARFacade f = (ARFacade)data[i];
                f.Register(this);
            }
        }
    }
    public override void UpdateInfo(params object[] data)
    {
        // Only the UI and cube behaviours receive updates; battereff is initialised but not
        // updated.
        UIeff.UpdateInfo(data);
        Cubeeff.UpdateInfo(data);
    }

    protected override void RegistBhv(string type, BaseBhv bhv)
    {
        // Unknown type names are ignored, and registering the same name again replaces the earlier
        // behaviour.
        switch (type)
        {
            case "CubeEffBhv":
                {
                    Cubeeff = bhv;
                    break;
                }
            case "UIEffBhv":
                    {
                        UIeff = bhv;
                        break;
                    }
            case "BarbetteEffMgr":
                {
                    battereff = bhv;
                    break;
                }
        }
    }
}
/// <summary>
/// Sets Pindex to AutoAnsPropHandle.PNumber, so the inherited arc ends by calling 3009 plus that
/// index.
/// </summary>
public class FogGPEffUIBhv : TIMEGPEffUIBhv
{
    public override void m_Start()
    {
        Pindex = AutoAnsPropHandle.PNumber;
    }
    protected override void m_Dispose()
    {
        GameMgr.Instacne.CallBehavoirMethod((short)(3009 + (short)Pindex));
    }
}
/// <summary>
/// Inherits the side-bowed flight of GPEffUIBhv, but once it finishes it calls method 3043 instead
/// of 3042.
/// </summary>
public class GPEffBlueUIBhv:GPEffUIBhv
{
    protected override void m_Dispose()
    {
        GameMgr.Instacne.CallBehavoirMethod(3043);
    }
}
/// <summary>
/// Same flight as GPEffUIBhv; its m_Dispose calls 3042, just as the base does.
/// </summary>
public class GPEffRedUIBhv : GPEffUIBhv
{
    protected override void m_Dispose()
    {
        GameMgr.Instacne.CallBehavoirMethod(3042);
    }
}
/// <summary>
/// Moves this object between two world points along a curve bowed sideways by a random sign, then
/// calls method 3042.
/// </summary>
public class GPEffUIBhv : PropEffectUIBehavoir
{
     public override void m_Start()
     {
         
     }
     protected override System.Collections.IEnumerator Play(Vector3 StartPoint, Vector3 EndPoint)
     {
         // The path buffer is reused across plays and is only reallocated when it is missing or
         // not three long.
         if (path == null || path.Length != 3)
         {
             path = new Vector3[3];
         }
         
         // Both endpoints are converted into the parent's local space and flattened to z = 0
         // before the object jumps to the start.
         path[0] = transform.parent.InverseTransformPoint(StartPoint);
         path[2] = transform.parent.InverseTransformPoint(EndPoint);
         path[0].z = 0;
         path[2].z = 0;
         transform.localPosition = path[0];
         // Example: for endpoints 40 world units apart, dper4 is 2. The middle point keeps the
         // midpoint's y, but its x is replaced by +2 or -2, chosen by the sign of a random value,
         // and exactly 0 counts as negative.
         float dper4 = (Vector3.Distance(StartPoint, EndPoint)) / 20;
         Vector3 cvec = (path[2] - path[0]) * 0.5f;
         Vector3 cpos = path[0] + cvec;
         float di = Random.Range(-5f,5f);
         int direct = di > 0 ? 1 : -1;
         cpos.x =dper4*direct;
         path[1] = cpos;
         // After a 0.2 s pause the object follows a Catmull-Rom curve through the three points for
         // timer seconds at linear speed. SetLoops(1) plays it once, and Dispose runs when it
         // completes.
         yield return new WaitForSeconds(0.2f);
         transform.DOLocalPath(path, timer, PathType.CatmullRom, PathMode.Full3D, 10, Color.red).SetLoops(1, LoopType.Incremental).SetEase(Ease.Linear).OnComplete(Dispose);
     }
     protected override void m_Dispose()
     {
         GameMgr.Instacne.CallBehavoirMethod(3042);
     }
}
/// <summary>
/// Restarts its particle system whenever UpdateInfo receives a prop-index list that contains
/// FiveCoinsPropHandle.PNumber; Start calls Init on its own.
/// </summary>
public class HSdEffBhv : BaseBhv
{
    protected int pindex;
    ParticleSystem PS;
    void Start()
    {
        Init();
    }
    protected override void InitSub(params object[] data)
    {
        pindex = FiveCoinsPropHandle.PNumber;
    }
    public override void UpdateInfo(params object[] data)
    {
        // The ParticleSystem is looked up on the first update, not at start.
        if (PS == null)
        {
            PS = GetComponent<ParticleSystem>();
        }
        // data[0] must be a List<int>. Simulate(0) resets the system before Play, so each matching
        // update replays it from the beginning. A list without the index leaves the system as it
        // is.
        List<int> pslist = (List<int>)data[0];
        if (pslist.Contains(pindex))
        {
            PS.Simulate(0);
            PS.Play();
        }
    }
}
/// <summary>
/// LStateBhv keyed to FiveCoinsPropHandle.PNumber instead of 0.
/// </summary>
public class HStateBhv : LStateBhv
{
    protected override void InitSub(params object[] data)
    {
        pindex = FiveCoinsPropHandle.PNumber;
    }
}
/// <summary>
/// Same replay logic as HSdEffBhv, keyed to index 0.
/// </summary>
public class LSdEffBhv : BaseBhv
{
      protected int pindex;
      ParticleSystem PS;
       void Start()
       {
           Init();
       }
       protected override void InitSub(params object[] data)
       {
           pindex = 0;
       }
       public override void UpdateInfo(params object[] data)
       {
           if (PS == null)
           {
               PS = GetComponent<ParticleSystem>();
           }
           List<int> pslist =(List<int>)data[0];
           if (pslist.Contains(pindex))
           {
               PS.Simulate(0);
               PS.Play();
           }
       }
}
/// <summary>
/// Shows a widget and a particle system while the active prop list contains pindex, and hides them
/// otherwise.
/// </summary>
public class LStateBhv:BaseBhv
{
    UIWidget UIW;
    ParticleSystem PS;
    protected int pindex;
    /// <summary>
    /// Components are cached once at Start, and both begin hidden through Dispose. Either component
    /// may be absent, hence the null checks here and below.
    /// </summary>
    protected void Start()
    {
        UIW = GetComponent<UIWidget>();
        PS = GetComponent<ParticleSystem>();
        Dispose();
        if (UIW != null)
        {
            UIW.alpha = 0;
        }
    }
    protected override void InitSub(params object[] data)
    {
        pindex = 0;
    }
    public override void UpdateInfo(params object[] data)
    {
        List<int> pslist = (List<int>)data[0];
        // Unlike the Sd behaviours, this plays without resetting. A list lacking pindex stops the
        // particles and sets alpha to zero.
        if (pslist.Contains(pindex))
        {
            if (PS != null)
            {
                PS.Play();
            }
            if (UIW != null)
            {
                UIW.alpha = 1;
            }
        }
        else
        {
            Dispose();
        }   
    }
    public override void Dispose()
    {
        if (PS != null)
        {
            PS.Stop();
        }
        if (UIW != null)
        {
            UIW.alpha = 0;
        }
    }

    
}
/// <summary>
/// Plays effects when props are created, clicked or used, looking up each prop's slot transform by
/// its index.
/// </summary>
public class PropEFFBhv : BaseBhv
{
    Dictionary<int, AnsEffect> propeff;
    Dictionary<int, Transform> Transes;
    Dictionary<int, AnsEffect> propfeff;
    AnsEffect addtimeff;
    public Transform addtimeTran;
    protected override void InitSub(params object[] data)
    {
       // Maps each child of the Props object under the grandparent by its BaseBhv.GetInfo() value,
       // which must unbox to int; if an index repeats, the last child wins.
       Transform pp = GameUtility.FindDeepChild(transform.parent.parent.gameObject, "Props");
       Transes = new Dictionary<int, Transform>();
       for (int i = 0; i < pp.childCount; i++)
       {
           int index = (int)(pp.GetChild(i).GetComponent<BaseBhv>().GetInfo());
           Transes[index] = pp.GetChild(i);
       }
       Camera Cam = GameUtility.FindDeepChild<Camera>(transform.root.gameObject, "UI Root/Camera");
        // All four prop indices must be present in Transes, or this initialiser throws
        // KeyNotFoundException. Each effect gets the main camera's transform, the prop's slot and
        // the UI camera.
        propeff = new Dictionary<int, AnsEffect>()
        {
            { AddTimePropHandle.PNumber,new ClickPropEffect(Resources.Load<GameObject>("AnsEffect/eff_feixing_add"),Camera.main.transform,Transes[AddTimePropHandle.PNumber],Cam) },
            { FiveCoinsPropHandle.PNumber,new ClickPropEffect(Resources.Load<GameObject>("AnsEffect/eff_feixing_cf"),Camera.main.transform,Transes[FiveCoinsPropHandle.PNumber],Cam) },
            { AutoAnsPropHandle.PNumber,new ClickPropEffect(Resources.Load<GameObject>("AnsEffect/eff_feixing_auto"),Camera.main.transform,Transes[AutoAnsPropHandle.PNumber],Cam) },
           { DoubleCoinsPropHandle.PNumber,new ClickPropEffect(Resources.Load<GameObject>("AnsEffect/eff_feixing_ct"),Camera.main.transform,Transes[DoubleCoinsPropHandle.PNumber],Cam) }
        };
        // These effects get a null parent, and FiveCoins and DoubleCoins load the same prefab.
        propfeff = new Dictionary<int, AnsEffect>()
        {
            { AddTimePropHandle.PNumber,new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_flylv"),null) },
            { FiveCoinsPropHandle.PNumber,new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_flyhuang"),null) },
            { AutoAnsPropHandle.PNumber,new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_flylan"),null) },
            { DoubleCoinsPropHandle.PNumber,new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_flyhuang"),null) }
        };
        addtimeff = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_+5miao"), transform);
    }
    public override void UpdateInfo(params object[] data)
    {
        // data[0] chooses the case. CreateProp and ClikProp expect data[1] to be an AnsPropUIData
        // whose Icon is a PropData, and a SerialNum outside the four keys throws
        // KeyNotFoundException.
        switch ((EffState)data[0])
        {
            case EffState.CreateProp:
                AnsPropUIData ansup= (AnsPropUIData)data[1];
                PropData pd =(PropData)ansup.Icon;
                propfeff[pd.SerialNum].Play(ansup.box, ansup.box);
                break;
            case EffState.ClikProp:
                AnsPropUIData ansup2 = (AnsPropUIData)data[1];
                PropData pd2 = (PropData)ansup2.Icon;
                propeff[pd2.SerialNum].Play(Camera.main.transform, ansup2.box);
                break;
            case EffState.UseProp:
                // For UseProp, data[1] is an int. Only the add-time index plays anything, going
                // from this transform to addtimeTran, which must be assigned.
                int index = (int)data[1];
                if (index == AddTimePropHandle.PNumber)
                {
                    addtimeff.Play(transform, addtimeTran);
                }
                break;
        }
    }
}
/// <summary>
/// Spawns an effect between two transforms and gives the spawned object an end point moved from the
/// main camera's view into Cam's.
/// </summary>
public class PropEffectMgr : PropEffect
{
    protected Camera Cam;
    protected Transform endpoint;
    public PropEffectMgr(Camera Cam, GameObject effectobj, Transform Trans, Transform _endpoint)
        : base(effectobj, Trans, _endpoint)
    {
        this.Cam = Cam;
        endpoint = _endpoint;
    }
    public override GameObject Play(params Transform[] Trans)
    {
        // With fewer than two transforms nothing is spawned and the result is null.
        if (Trans.Length >= 2)
        {
            Transform start = Trans[0];
            Transform end = Trans[1];
            GameObject go = InstantiateObj();
            go.SetActive(true);
            SetInstantiateTranform(go, start, end);
            // The end's world position goes through the main camera to screen space, loses its
            // depth, and comes back to world space through Cam. That point and the stored
            // endpoint's position go to SetInstantiateCom.
            Vector3 pos = Camera.main.WorldToScreenPoint(end.position);
            pos.z = 0;
            Vector3 EndPos = Cam.ScreenToWorldPoint(pos);
            SetInstantiateCom(go, EndPos, endpoint.position);
            return go;
        }
        else
        {
            return null;
        }
    }
}
/// <summary>
/// Plays score effects toward the Bule and Red targets for ids 3040 to 3044.
/// </summary>
public class RGetCoinsEffBhv : BaseBhv
{
     public Transform Bule;
     public Transform Red;
     AnsEffect buleRGetCoins;
     AnsEffect buleXRGetCoins;
     AnsEffect redRGetCoins;
     AnsEffect redXRGetCoins;
     void Start()
     {
         Init();
     }
     protected override void InitSub(params object[] data)
     {
       // Both PropEffectMgr instances end at Bule or Red, so those public fields must be assigned
       // before Start runs Init.
       Camera Cam = GameUtility.FindDeepChild<Camera>(transform.root.gameObject, "UI Root/Camera");
       buleRGetCoins = new PropEffectMgr(Cam,Resources.Load<GameObject>("AnsEffect/eff_fenshutexiaoL"),transform,Bule);
        redRGetCoins = new PropEffectMgr(Cam, Resources.Load<GameObject>("AnsEffect/eff_fenshutexiaoH"),transform,Red);
        redXRGetCoins = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_defeng_hong"), transform);
        buleXRGetCoins = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_defeng_lan"), transform);
     }
     protected override void InitID()
     {
         IDs.Add(3041);
         IDs.Add(3040);
         IDs.Add(3042);
         IDs.Add(3043);
         IDs.Add(3044);
     }
     /// <summary>
     /// 3040 and 3041 fly from the parent to the Transform in data[0]. 3042 and 3043 play a burst
     /// at Red or Bule and restart the "lanse" state on that target's parent Animator from time 0.
     /// 3044 only restarts the Animator on Bule's parent.
     /// </summary>
     protected override void CallMethod(short id, BehaviorState BS, params object[] data)
     {
         switch (id)
         {
             case 3040:
                 Transform bPos = (Transform)data[0];
                 buleRGetCoins.Play(transform.parent, bPos);
                 break;
             case 3041:
                 Transform rPos = (Transform)data[0];
                 redRGetCoins.Play(transform.parent, rPos);
                 break;
             case 3043:
                 Animator au = Bule.parent.GetComponent<Animator>();                
                 buleXRGetCoins.Play(transform.parent, Bule);
                 au.Play("lanse", 0, 0);
                 break;
             case 3042:
                 Animator a =Red.parent.GetComponent<Animator>();
                 a.Play("lanse", 0, 0);
                 redXRGetCoins.Play(transform.parent, Red);
                 break;
             case 3044:
                 Animator a2 =Bule.parent.GetComponent<Animator>();
                 a2.Play("lanse", 0, 0);
                 break;
         }
     }
}
public class TCoinsGPEffUIBhv : TIMEGPEffUIBhv
{
    public override void m_Start()
    {
        Pindex = FiveCoinsPropHandle.PNumber;
    }
    protected override void m_Dispose()
    {
        GameMgr.Instacne.CallBehavoirMethod((short)(3009 + (short)Pindex));
    }
}
/// <summary>
/// Flies from start to end on an upward arc and then calls method 3009 plus Pindex; the subclasses
/// only change Pindex.
/// </summary>
public class TIMEGPEffUIBhv:GPEffBlueUIBhv
{
    public override void m_Start()
    {
        Pindex = AddTimePropHandle.PNumber;
    }
    protected override System.Collections.IEnumerator Play(Vector3 StartPoint, Vector3 EndPoint)
    {
        if (path == null || path.Length != 3)
        {
            path = new Vector3[3];
        }

        path[0] = transform.parent.InverseTransformPoint(StartPoint);
        path[2] = transform.parent.InverseTransformPoint(EndPoint);
        path[0].z = 0;
        path[2].z = 0;
        transform.localPosition = path[0];
        // Example: local endpoints (0,0) and (100,0) give dper4 = 10 and a middle point of
        // (50,10). Unlike GPEffUIBhv, the distance here is measured in local space and the bow
        // goes up in y.
        float dper4 = (Vector3.Distance(path[0], path[2])) / 10;
        Vector3 cvec = (path[2] - path[0]) * 0.5f;
        Vector3 cpos=path[0]+cvec;
        cpos.y += dper4;
        path[1] = cpos;
        path[1].z = 0;
        yield return new WaitForSeconds(0.2f);
        transform.DOLocalPath(path, timer, PathType.CatmullRom, PathMode.Full3D, 10, Color.red).SetLoops(1, LoopType.Incremental).SetEase(Ease.Linear).OnComplete(Dispose);
    }
    /// <summary>
    /// Replaces GPEffBlueUIBhv's call to 3043.
    /// </summary>
    protected override void m_Dispose()
    {
        GameMgr.Instacne.CallBehavoirMethod((short)(3009 + (short)Pindex));
    }
}
/// <summary>
/// Plays UI feedback effects, driven by EffState values in UpdateInfo and by ids 3004 to 3008 in
/// CallMethod.
/// </summary>
public class UIEffBhv : BaseBhv
{
    AnsEffect jinbieff;
    AnsEffect addtimeff;
    public Transform addtimeTran;
    AnsEffect rewardtimeeff;
    AnsEffect rewardjinbieff;
    AnsEffect punisheffect;
    AnsEffect kuaieffect;
    AnsEffect sheneffect;
    AnsEffect guangeffect;
    float timer;
    protected override void InitSub(params object[] data)
    {
        // Hands method 1118 a callback that passes its argument on as the amount for id 3006,
        // which shows the coin label.
        CallBehavoirMethod(1118, null, 0, new UnityEngine.Events.UnityAction<object>((obj) =>
            {
                CallBehavoirMethod(3006, null, obj);
            }));
        jinbieff = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_shan"), transform.root);
        rewardtimeeff = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_+2miao"), transform.root);
        rewardjinbieff = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_addcoinsLabel"), transform.root);
        punisheffect = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_-1miao"), transform.root);
        kuaieffect = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_kuaisu"), transform.root);
        sheneffect = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_shensu"), transform.root);
        guangeffect = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_guangsu"), transform.root);
        // addtimeff is parented to this transform; every other effect here is parented to the
        // scene root.
        addtimeff = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_+5miao"), transform);       
    }
    public override void UpdateInfo(params object[] data)
    {
        // Only ClickRight and ClickWrong do anything, and they play the same effects as ids 3005
        // and 3008.
        switch ((EffState)data[0])
        {
            case EffState.ClickRight:
                 rewardtimeeff.Play(transform, transform);
                break;
            case EffState.ClickWrong:
                punisheffect.Play(transform, transform);
                break;
        }
    }
    void AddCoinsEff(object data)
    {
        int coins =(int)data;
        GameObject addcoins = rewardjinbieff.Play(transform, transform);
        string cos = coins > 0 ? "+" : "-";
        addcoins.GetComponentInChildren<UILabel>().text = cos + Mathf.Abs(coins).ToString() + "金币";
        if (coins > 0)
        {
            jinbieff.Play(transform, transform);
        }
    }
    /// <summary>
    /// Matches the five cases CallMethod handles.
    /// </summary>
    protected override void InitID()
    {
        IDs.Add(3004);
        IDs.Add(3005);
        IDs.Add(3006);
        IDs.Add(3007);
        IDs.Add(3008);
    }
    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        object obj = null;
        switch (id)
        {
            case 3004:                
                // addtimeTran must be assigned before id 3004 arrives.
                addtimeff.Play(transform, addtimeTran);
                break;
            case 3005:
                rewardtimeeff.Play(transform, transform);
                break;
            case 3006:
                // data[0] must be an int. The label shows a sign, the absolute value and a fixed
                // suffix, so -3 shows as "-3" plus the suffix. Zero also takes the "-" branch, and
                // the flash plays only for positive amounts.
                int num = (int)data[0];
                GameObject go = rewardjinbieff.Play(transform, transform);
                string coins = num > 0 ? "+" : "-";
                go.GetComponentInChildren<UILabel>().text = coins + Mathf.Abs(num).ToString() + "金币";
                if (num > 0)
                {
                    jinbieff.Play(transform, transform);
                }
                break;
            case 3007:
                // Measures the time since the previous 3007 call: up to 0.5 s plays guangeffect,
                // up to 1 s sheneffect, up to 1.5 s kuaieffect, and anything slower plays nothing.
                // timer starts at 0 and is reset on every call, so calls 0.8 s apart play
                // sheneffect.
                float tme = Time.time - timer;
                if (tme <= 0.5)
                {
                    guangeffect.Play(transform, transform);
                }
                else if (tme <= 1f)
                {
                    sheneffect.Play(transform, transform);
                }
                else if (tme <= 1.5)
                {
                    kuaieffect.Play(transform, transform);
                }
                timer = Time.time;
                break;
            case 3008:
                punisheffect.Play(transform, transform);
                break;
            default:
                break;
        }
        // obj is never set, so BehaviorData is cleared to null.
        if (BS != null)
            BS.BehaviorData = obj;
    }
}
/// <summary>
/// Same replay logic as HSdEffBhv, keyed to DoubleCoinsPropHandle.PNumber.
/// </summary>
public class YSdEffBhv : BaseBhv
{
    protected int pindex;
    ParticleSystem PS;
    void Start()
    {
        Init();
    }
    protected override void InitSub(params object[] data)
    {
        pindex = DoubleCoinsPropHandle.PNumber;
    }
    public override void UpdateInfo(params object[] data)
    {
        if (PS == null)
        {
            PS = GetComponent<ParticleSystem>();
        }
        List<int> pslist = (List<int>)data[0];
        if (pslist.Contains(pindex))
        {
            PS.Simulate(0);
            PS.Play();
        }
    }
}
/// <summary>
/// LStateBhv keyed to DoubleCoinsPropHandle.PNumber instead of 0.
/// </summary>
public class YStateBhv : LStateBhv
{
    protected override void InitSub(params object[] data)
    {
        pindex = DoubleCoinsPropHandle.PNumber;
    }
}
