/*
 * Base for UI effects that may carry a UISprite, a ParticleSystem or both. Awake pushes
 * renderQueue onto the shared material of each Renderer gathered by Formula.RegistorCom from this
 * transform. m_Start reads the components and the looping flag through Init, then lets the
 * subclass pick its state through SetState. Play and Stop start or halt whichever of the two
 * components is present.
 */
using UnityEngine;
using System.Collections.Generic;
public abstract class EffectUIBehavoir : UIBase
{
    protected UISprite sprite;
    protected ParticleSystem PSystem;
    List<Renderer> _renderers;
    /// <summary>
    /// This is written to sharedMaterial, so every renderer using the same material asset gets this
    /// queue, not only this object.
    /// </summary>
    public int renderQueue = 10;

    public bool isLoop { get; protected set; }

    public int state { get; protected set; }

    protected virtual void Init()
    {
        sprite = GetComponent<UISprite>();
        PSystem = GetComponent<ParticleSystem>();
        if (PSystem != null)
        {
            isLoop = PSystem.loop;
        }
        else if(sprite != null)
        {
            // A sprite without a particle system counts as looping, so the manager stops it
            // whenever the state changes.
            isLoop = true;

        }
    }
    public virtual void Play(Vector3 Pos)
    {
        if (PSystem != null)
        {
            PSystem.Play();
        }
        if (sprite != null)
        {
            sprite.enabled = true;
        }
    }
    public void Stop()
    {
        if(PSystem != null)
        {
            PSystem.Stop();
            Debug.Log("停止播放"+this.gameObject.name);
        }
        if (sprite != null)
        {
            sprite.enabled = false;
        }
    }
    public override void m_Start()
    {
        Init();
        SetState();
    }
    protected virtual void Awake()
    {
        UpdateRenderQ();
    }
    protected abstract void SetState();
    protected void UpdateRenderQ()
    {
        _renderers = new List<Renderer>();
        Formula.RegistorCom<Renderer>(ref _renderers, this.transform, null);
        for (int i = 0; i < _renderers.Count; ++i)
        {
            Renderer renderer = _renderers[i];
            if (renderer != null && renderer.sharedMaterial != null)
            {
                renderer.sharedMaterial.renderQueue = renderQueue;
            }
        }
    }
}
