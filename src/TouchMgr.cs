/*
 * Turns a BoxCollider on and off with the question flow and raycasts from the screen center on a
 * tap. InitSub disables the collider and registers five state callbacks through call 2015 that
 * enable it on question start and continue and disable it on question end, all-end and failure. It
 * also registers with any ARFacade argument and sets the tap handler.
 */
using UnityEngine;
using System;

public class TouchMgr : BaseBhv
{
    public TouchMgr()
    {
    }

    #region 字段
    private ARFacade facade;
    #endregion
    #region 重写方法
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data"></param>
    protected override void InitSub(params object[] data)
    {
        //默认关闭
        UpdateInfo(false);
        CallBehavoirMethod(2015, null, AnsStaus.Startqd,new UnityEngine.Events.UnityAction<object>((obj) =>
        {
            UpdateInfo(true);
        }));
        CallBehavoirMethod(2015, null, AnsStaus.Endthisqd, new UnityEngine.Events.UnityAction<object>((obj) =>
        {
            UpdateInfo(false);
        }));
        CallBehavoirMethod(2015, null, AnsStaus.EndAllqd, new UnityEngine.Events.UnityAction<object>((obj) =>
        { 
            UpdateInfo(false);
        }));
        CallBehavoirMethod(2015, null, AnsStaus.Failedqd, new UnityEngine.Events.UnityAction<object>((obj) =>
        {
            UpdateInfo(false);
        }));
        CallBehavoirMethod(2015, null, AnsStaus.Continueqd, new UnityEngine.Events.UnityAction<object>((obj) =>
        {
            UpdateInfo(true);
        }));
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] == null) continue;
            else if (GameTool.IsEqualClass(data[i], "ARFacade"))
            {
                if (data[i] == null) continue;
                facade = (ARFacade)data[i];
                facade.Register(this);
            }
        }
        UIEventListener.Get(this.gameObject).onClick = RayTouch;
    }

	private void RayTouch(GameObject go)
	{
     // Calls 4 and 3039 fire on every tap, before the raycast and whether or not the ray hits.
     CallBehavoirMethod(4);
     CallBehavoirMethod(3039);

        // The ray always starts at the screen center, not at the tap point, and uses the main
        // camera.
        Ray r = Camera.main.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2));
     
     UnityEngine.RaycastHit h;
     if (UnityEngine.Physics.Raycast(r, out h) && h.collider != null) //存在对象时
      {
             // The first BaseBhv on the hit object or its parents gets UpdateInfo with no
             // arguments.
             BaseBhv bhv = h.transform.GetComponentInParent<BaseBhv>();
             if (bhv)
             {
                 bhv.UpdateInfo();
             }
      }
    }
    
	 /// <summary>
    /// 更新信息
    /// </summary>
    /// <param name="data"></param>
	 public override void UpdateInfo(params object[] data)
    {
        if (data != null)
        {
            foreach (var item in data)
            {
                // The collider state is taken from data[0], so callers pass the bool first;
                // without any Boolean item nothing changes.
                if (GameTool.IsEqualBaseType(item, "Boolean"))
                {
                    bool temp = (bool)data[0];
                    GetComponent<BoxCollider>().enabled = temp;
                    break;
                }
            }
        }
    }
	#endregion
}
