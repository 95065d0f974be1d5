/*
 * Fires the player's shot as a ray from the screen centre and spawns answer effects. m_Start loads
 * the jinbi and cuowu prefabs and caches GameFacade. It registers handlers for the
 * "IconBtnActive", "ISACTIVEZHUNXINGANIM" and "ZhunXing" events and routes clicks on this
 * GameObject to RayTouch. A click shoots only after m_Start has run and while IsActiveRay is true,
 * which SetIconBtnActive sets through a short coroutine. Target notifies any AnsUIBaseBehavior it
 * hits and then calls the onclick and onclicktarget hooks that GuideManager assigns.
 */
using System.Collections;
using UnityEngine;

public class ChoosePicture : UIBase
{
    private float time;
    public GameObject cuowu;

    //答题正确特效
    public GameObject jinbi;

    //特效生成位置
    public GameObject texiaoPos;

    public bool IsActiveRay;
    private GameObject eff_zhunxin;
    private GameFacade GFacade;
    /// <summary>
    /// Holds the pending SetStateTouch coroutine, so a newer "IconBtnActive" event can stop it
    /// before it applies an older value.
    /// </summary>
    private Coroutine stateTouch;
    /// <summary>
    /// Target invokes this after every shot, hit or miss; onclicktarget below fires only when the
    /// ray finds an AnsUIBaseBehavior.
    /// </summary>
    public UnityEngine.Events.UnityAction onclick;
    public UnityEngine.Events.UnityAction onclicktarget;

    public override void m_Start()
    {
        jinbi = Resources.Load<GameObject>("eff_jinbi");
        cuowu = Resources.Load<GameObject>("cuowu");
        time = 0;
        GFacade = GameFacade.Instance;
        GFacade.registerEvent("IconBtnActive", SetIconBtnActive);
        // Requires a direct child named eff_zhunxin; if it is missing, Find returns null and
        // reading gameObject throws.
        eff_zhunxin = transform.Find("eff_zhunxin").gameObject;
        GFacade.registerEvent("ISACTIVEZHUNXINGANIM", ZhunxingAnim);
        // The payload must be a boxed bool or the cast throws; the value switches the parent's
        // UIWidget on or off.
        GFacade.registerEvent("ZhunXing", delegate(object data)
        {
            var dat = (bool) data;
            transform.parent.GetComponent<UIWidget>().enabled = dat;
        });
        UIEventListener.Get(gameObject).onClick = RayTouch;
    }

    private void ZhunxingAnim(object data)
    {
        var data1 = (bool) data;
        eff_zhunxin.SetActive(data1);
    }

    private void RayTouch(GameObject go)
    {
        // Lazy start: if a click arrives before m_Start ran but GameFacade exists, that click only
        // initializes and fires no shot.
        if (GFacade == null)
        {
            if (GameFacade.Instance == null)
            {
                return;
            }
            m_Start();
            return;
        }
        if (!IsActiveRay)
        {
            //准星事件中断
            return;
        }
        Target();
    }

    private void Update1()
    {
        if (GFacade == null)
        {
            if (GameFacade.Instance == null)
            {
                return;
            }
            m_Start();
            return;
        }
        if (!IsActiveRay)
        {
            //准星事件中断
            return;
        }

        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            time = Time.time;
        }

        // Example: Began at 3.0 s and Ended at 3.4 s gives 0.4 < 0.5, so the tap shoots; a 0.6 s
        // hold does not.
        if (Input.GetTouch(0).phase == TouchPhase.Ended && (Time.time - time) < 0.5f)
        {
            Target();
        }
    }

    //获取点击处的GameObject。这里的Test传入的是点击处的位置
    private void Test(Vector2 pos)
    {
        RaycastHit hit;
        //点击屏幕位置的射线
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(pos.x, pos.y, 0));

        //在SceneView视图中将射线画出来
        Debug.DrawRay(ray.origin, ray.direction*1000, Color.yellow);

        //返回是否射中了物体、射中的物体信息（通过hit参数）
        if (Physics.Raycast(ray, out hit) && hit.collider != null)
        {
            //点击到的物体可以在hit中获取
            AnsUIBaseBehavior otherAnsUI = hit.transform.GetComponentInParent<otherAnsUIbehavior>();
            if (otherAnsUI)
            {
                otherAnsUI.OnClickListener();
                Debug.Log("点中了！！");
            }
        }
    }

    //获取相机正前方的GameObject
    private void Target()
    {
        RaycastHit hit;
        //从屏幕正中心向前发射射线，碰到什么东西，它会有一个返回
        Ray ray =
            Camera.main.ScreenPointToRay(new Vector3((Screen.width/2), (Screen.height/2), 0));
        if (Physics.Raycast(ray, out hit) && hit.collider != null)
        {
            //射中后的方法
            //点击到的物体可以在hit中获取
            AnsUIBaseBehavior ansUI = hit.transform.GetComponentInParent<AnsUIBaseBehavior>();
            if (ansUI)
            {
                ansUI.OnClickListener();
                if (onclicktarget != null)
                {
                    onclicktarget();
                }
            }
        }
        GFacade.dispatchEvent("PaotAEffect", Vector3.zero);
        if (onclick != null)
        {
            onclick();
        }
    }

    IEnumerator Destroy(GameObject obj, GameObject hit)
    {
        yield return new WaitForSeconds(0.8f);
        if (hit != null)
        {
            DestroyObject(hit);
            DestroyObject(obj);
        }
    }
    //答对特效
    public void AnsRight()
    {
        var jb = Instantiate(jinbi);
        jb.transform.position = texiaoPos.transform.position;
        StartCoroutine(m_Destroy(jb));
    }
    //错误特效
    public void AnsErro()
    {
        var cw = Instantiate(cuowu);
        cw.transform.position = texiaoPos.transform.position;
        StartCoroutine(m_Destroy(cw));
    }
    IEnumerator m_Destroy(GameObject obj)
    {
        yield return new WaitForSeconds(0.8f);
        DestroyObject(obj);
    }

    private void SetIconBtnActive(object data)
    {
        var data1 = (bool) data; 
        // Stopping the pending coroutine lets the latest event win: true then false within 0.2 s
        // leaves IsActiveRay false.
        if (stateTouch != null)
        {
            StopCoroutine(stateTouch);
        }
        if (data1)
        {
            // Enabling waits 0.2 s, while disabling uses a zero wait that still takes effect only
            // after this call returns.
            stateTouch = StartCoroutine(SetStateTouch(0.2f, data1));
        }
        else
        {
            stateTouch = StartCoroutine(SetStateTouch(0, data1));
        }
    }

    private IEnumerator SetStateTouch(float wtimer, bool isactive)
    {
        yield return new WaitForSeconds(wtimer);
        IsActiveRay = isactive;
    }
}
