using UnityEngine;

/// <summary>
/// Replays this object's NGUI TweenAlpha each time it is enabled. On disable it restores the
/// tween's from alpha on whichever UIRect, SpriteRenderer or material it cached in Awake.
/// </summary>
public class m_TweenApha : MonoBehaviour
{

    private UIRect rect;         // NGUI 界面组件
    private Material mat;       // 3D场景 材质
    private SpriteRenderer sr;  // 2D游戏
    private TweenAlpha tweenalpha;

    public m_TweenApha() { }
    private void mCache()
    {
        tweenalpha = transform.GetComponent<TweenAlpha>();

        rect = transform.GetComponent<UIRect>();
        sr = transform.GetComponent<SpriteRenderer>();
        // UIRect and SpriteRenderer come first, and both can be cached. Only when neither exists
        // is the renderer material tried, then a child UIRect.
        if (rect == null && sr == null)
        {
            Renderer renderer = transform.GetComponent<Renderer>();
            // Renderer.material gives this object its own material instance, so fading it affects
            // no other object.
            if (renderer != null)
                mat = renderer.material;
            if (mat == null)
                rect = transform.GetComponentInChildren<UIRect>();
        }
    }
    void Awake()
    {
        mCache();
    }
    void OnEnable()
    {
        // A TweenAlpha must be on the same object, or this throws.
        tweenalpha.ResetToBeginning();
        tweenalpha.PlayForward();
    }
    void OnDisable()
    {
        if (rect != null)
        {
            // Resetting to from means the next enable starts at the tween's start value without a
            // visible jump.
            rect.alpha = tweenalpha.from;
        }
        if (sr != null)
        {
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, tweenalpha.from);
        }
        if (mat != null)
        {
            mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, tweenalpha.from);
        }
    }
}
