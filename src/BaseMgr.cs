/*
 * Defers a manager's one-time initialization until Init has been called and no entry returned by
 * GameTool.GetPropertyobjs for this instance is null. Init stores its arguments and allows
 * initialization. RegisterBhv hands a behavior to the subclass and then retries, so whichever call
 * completes the set runs InitSub and then InitCallBack, and isInit blocks any later run.
 */
using UnityEngine;
using System.Reflection;
using UnityEngine.Events;
public abstract class BaseMgr : BaseBhv
{
    public UnityAction InitCallBack;
    private object[] data;
    private bool isInit;
    protected bool IsCanInit;

    public override void Init(params object[] data)
    {
        this.data = data;
        IsCanInit = true;
        OnInit();
    }
    protected abstract void RegistBhv(string type, BaseBhv bhv);
    public void RegisterBhv(string type, BaseBhv bhv)
    {
        RegistBhv(type, bhv);
        OnInit();
    }

    protected virtual void OnInit()
    {
        if (isInit)
            return;
        object[] properties = GameTool.GetPropertyobjs(this, "BaseBhv", BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.NonPublic);
        bool isCan = true;
        if (properties != null && properties.Length > 0)
        {
            for (int i = 0; i < properties.Length; i++)
            {
                if (properties[i] == null)
                {
                    isCan = false;
                }
            }
        }
        if (isCan && IsCanInit)
        {
            isInit = true;
            // Init(null) leaves data null, so InitSub gets an empty array instead.
            if (data == null)
                data = new object[0];
            InitSub(data);
            if (InitCallBack != null)
                InitCallBack();
        }
    }
}
