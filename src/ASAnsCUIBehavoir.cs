/*
 * Drives one progress node of an answer sequence. Each node has three child objects (unanswered,
 * answering and answered), an optional fill sprite and a star. SetState and IsLast both run
 * m_Start the first time they are called, so they work even before the UI framework initialises
 * the node. States 0 and 2 switch the objects at once. State 1 first tweens the fill sprite and
 * shows the answering object only when the tween completes.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;


public class ASAnsCUIBehavoir :UIBase{

    /// <summary>
    /// 0代表未答，1代表正在答，2代表已经答
    /// </summary>
    int state;

    /// <summary>
    /// Set by m_Start; lets SetState and IsLast initialise on demand.
    /// </summary>
    bool isInit;

    /// <summary>
    /// 是否是最后一题，如果是，最后一个点为星星，不是则为圆点
    /// </summary>
    bool islast;

    /// <summary>
    /// 黄色星星
    /// </summary>
    private GameObject xing;

    /// <summary>
    /// 淡绿色的圆点
    /// </summary>
    private GameObject dengjijindu_huang;

    /// <summary>
    /// 三个状态的对象
    /// </summary>
    private GameObject[] stateObjs;

    /// <summary>
    /// 动画持续时间
    /// </summary>
    /// <param name="spr"></param>
    /// <param name="duration"></param>
    public void SetcurrentAnimtoin(UISprite spr, float duration)
    {
        // Reset to empty so every call animates the full 0 to 1 range, even if the sprite was
        // already filled.
        spr.fillAmount = 0f;

        var tween = DOTween.To(() => spr.fillAmount,
                    x => spr.fillAmount = x,//DOTween会自动补间从0.0f（从这里到上一行）变为1.0f
                    1, duration).SetEase(Ease.Linear);
        // The state objects switch only after the fill finishes, so the previously active object
        // stays visible for the whole 0.5 s tween.
        tween.OnComplete(SetCurrentAns);
        tween.Play();
    }
    
    /// <summary>
    /// 设置当前状态
    /// </summary>
    /// <param name="_index"></param>
    public void SetState(int _index)
    {

        if (!isInit)
        {
            m_Start();
        }
        switch (_index)
        {
            case 1:
                state = _index;
                if (dengjijindu_huang != null)
                {
                    SetcurrentAnimtoin(dengjijindu_huang.GetComponent<UISprite>(), 0.5f);
                    
                }
                else
                {
                    // Without a fill sprite there is nothing to animate, so the answering object
                    // is shown immediately.
                    SetCurrentAns();
                }
                break;
            case 0:
            case 2:
                state = _index;
                // Exactly one of the three objects ends up active, because the state value doubles
                // as its index into stateObjs.
                for (int i = 0; i < 3; i++)
                {
                    if (i == state)
                    {
                        stateObjs[i].SetActive(true);
                    }
                    else
                    {
                        stateObjs[i].SetActive(false);
                    }
                }
                if (dengjijindu_huang != null)
                {
                    // Min(index, 1) maps state 0 to an empty bar and state 2 to a full one.
                    dengjijindu_huang.GetComponent<UISprite>().fillAmount = Mathf.Min(_index, 1);
                }

                break;
            default:
                Debug.LogError("参数传递错误，只能传0~2，0为未答，1为正在答，2为已经答");
                break;

        }





    }


    /// <summary>
    /// 设置当前答
    /// </summary>
    private void SetCurrentAns()
    {
        for (int i = 0; i < 3; i++)
        {
            stateObjs[i].SetActive(i == 1);
        }



    }




    /// <summary>
    /// 设置是否是最后一题
    /// </summary>
    /// <param name="_islast"></param>
    public void IsLast(bool _islast)
    {
        if (!isInit)
        {
            m_Start();
        }
        islast = _islast;
        xing.SetActive(islast);
    }




    // Use this for initialization
    public override void m_Start()
    {
        isInit = true;
        // xing and the three state children are required: if one is missing, Find returns null and
        // .gameObject throws. Only dengjijindu_huang is optional.
        xing = transform.Find("xing").gameObject;
        stateObjs = new GameObject[3];
        stateObjs[0] = transform.Find("hui").gameObject;
        stateObjs[1] = transform.Find("hong").gameObject;
        stateObjs[2] = transform.Find("huang").gameObject;
        var dengji =transform.Find("dengjijindu_huang");
        dengjijindu_huang =dengji==null ? null : dengji.gameObject;

    }

}
