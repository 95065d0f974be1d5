/*
 * Drives one flying answer box. Play loads its icon, restarts its animation and tweens it from
 * StartPos to EndPos over duration, and OnClickListener scores a click. A click or the end of the
 * tween calls Dispose, which freezes the box, clears it after 0.8 s, and 0.7 s later dispatches
 * ADDRES with this object. Hit results go out as hitboxevent, using the kinds
 * AnsEffectManager.Play expects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 用户答案UI行为
/// </summary>
public class otherAnsUIbehavior : AnsUIBaseBehavior
{
    GameObject box;
    Renderer render;
    public Vector3 StartPos { get; set; }
    public Vector3 EndPos { get; set; }
    public Animator Anim { get; set; }
    public float duration { get; set; }

    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="data"></param>
    public void Play(AnsUIbaseData data)
    {
        // The first Play caches the child renderer and treats its object as the clickable box.
        if (render == null)
        {
            render = GetComponentInChildren<Renderer>();
            box = render.gameObject;
        }
        ansUIData = data;
        string url;
        if (ansUIData.IsPropIcon)
        {
            // Prop icons announce themselves through PropFly, so AnsEffectManager can play the fly
            // effect at the box.
            AnsPropUIData temp = (AnsPropUIData)ansUIData;
            temp.box = box.transform;
            GameFacade.Instance.dispatchEvent("PropFly", temp);
            url = ((PropData)ansUIData.Icon).url;
  
        }
        else
        {
            url = ((BaseIconData)ansUIData.Icon).url;
        }
        render.material.mainTexture = Resources.Load<Texture>(url);
        render.enabled = true;
        box.GetComponent<BoxCollider>().enabled = true;
        ///播放动作
        string clipname = Anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        // Restarts the current clip from its start; Update(0) applies that pose at once.
        Anim.Play(clipname);
        Anim.Update(0f);
        Anim.speed = 1f;
        ///开始移动
        transform.position = StartPos;
        // EndPos is in world space and is converted into the parent's local space for DOLocalMove.
        Vector3 endPos = transform.parent.InverseTransformPoint(EndPos.x, EndPos.y, EndPos.z);
        Tweener tween = transform.DOLocalMove(endPos, duration).SetEase(Ease.Linear);
        tween.OnComplete(Dispose);
        tween.Play();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public override void Dispose()
    {
        StartCoroutine(NoActive());
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <returns></returns>
    public override int OnClickListener()
    {
        // Returns 1 for a prop, 0 for a right answer (timer +2) and 2 for a wrong one (timer -1).
        int sta = 2;
        if (ansUIData.IsPropIcon)
        {
            PropData data = (PropData)ansUIData.Icon;
            ///添加道具
            GameFacade.Instance.AddProps(data.Name);
            sta = 1;
            GameFacade.Instance.dispatchEvent("hitboxevent", sta, box.transform, data.SerialNum);
        }
        else
        {
            bool flag = false;
            BaseIconData data = (BaseIconData)ansUIData.Icon;
            flag = GameFacade.Instance.AnsRight(data.Name);
            if (flag)
            {
                sta = 0;
                GameFacade.Instance.AddTimer(2);
            }
            else
            {
                sta = 2;
                GameFacade.Instance.AddTimer(-1);
            }
            GameFacade.Instance.dispatchEvent("hitboxevent", sta, box.transform);
        }

        // A wrong answer is not disposed, so the box keeps flying and stays clickable.
        if (sta != 2)
        {
            Dispose();
        }
        return sta;
    }
    public override void PlayClickEff()
    {
        // Sends a right-answer hit for the effects only; no answer check or timer change happens
        // here.
        GameFacade.Instance.dispatchEvent("hitboxevent", 0, box.transform);
        Dispose();
    }

    IEnumerator NoActive()
    {
        Anim.speed = 0f;
        box.GetComponent<BoxCollider>().enabled = false;
        transform.DOPause();

        ///等待特效播放        
        yield return new WaitForSeconds(0.8f);
        m_Dispose();
        ///重置特效
        yield return new WaitForSeconds(0.7f);
       
        GameFacade.Instance.dispatchEvent("ADDRES", gameObject);
    }

    void m_Dispose()
    {
        // Killing the tweens also drops the move tween, so its OnComplete can no longer call
        // Dispose.
        transform.DOKill();
        render.enabled = false;
        render.material.mainTexture = null;
        box.GetComponent<BoxCollider>().enabled = false;

        int l = box.transform.childCount;
        for (int i = 0; i < l; i++)
        {
            UIBase ui = box.transform.GetChild(i).GetComponent<UIBase>();
            if (ui != null)
            {
                ui.Dispose();
            }
        }
    }
}
