/*
 * Gives a pooled effect a lifetime. Enabling it starts a countdown of timer seconds, and when time
 * runs out Update disposes it: the effect goes back to its AnsEffect through Stop, or is just
 * deactivated if no AnsEffect was assigned. While loop is set it lives until disposed from
 * elsewhere.
 */
using UnityEngine;

/// <summary>
/// 特效的行为
/// 具有时间性
/// </summary>
public class AnsEffectUIBehavoir : UIBase
{

    public bool loop;
    /// <summary>
    /// 持续时间
    /// </summary>
    public float timer = 2f;
    /// <summary>
    /// 特效对象缓存池
    /// </summary>
    protected AnsEffect _anseffect;
    /// <summary>
    /// 当前时间计时器
    /// </summary>
    protected float _timer;
    /// <summary>
    /// 是否是活跃物体
    /// </summary>
    protected bool isenbled;




    public AnsEffect anseffect { set { _anseffect = value; } }

    /// <summary>
    /// 启用触发
    /// </summary>
    protected virtual void OnEnable()
    {
        m_Start();
    }

    protected virtual void Update()
    {
        if (!isenbled || loop) return;
        if (Time.time > _timer)
        {
            Dispose();
        }
    }


    /// <summary>
    /// 销毁对象
    /// </summary>
    public override void Dispose()
    {
        _timer = Time.time + timer;
        // Clearing this stops Update from disposing again on later frames. For example, enabled at
        // 5 s with timer 2, the effect is disposed on the first frame after 7 s.
        isenbled = false;
        if (_anseffect != null)
        {
            _anseffect.Stop(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public override void m_Start()
    {
        _timer = Time.time + timer;
        isenbled = true;
    }
}
