/*
 * State-0 effect that also supports a TweenAlpha. A sprite with a tween counts as one-shot, and on
 * Play it rewinds the tween and runs it forward instead of just enabling the sprite.
 */
using UnityEngine;

public class NormalEffectUIBehavoir : EffectUIBehavoir
{
    TweenAlpha TA;
    protected override void SetState()
    {
        state = 0;
    }
    protected override void Init()
    {
        TA = GetComponent<TweenAlpha>();
        sprite = GetComponent<UISprite>();
        PSystem = GetComponent<ParticleSystem>();
        if (PSystem != null)
        {
            isLoop = PSystem.loop;
        }
        else if (sprite != null)
        {
            if (TA != null)
            {
                // Being non-looping, it is played by the manager only on positioned Play events
                // and is never stopped by it.
                isLoop = false;
            }
            else
            {
                isLoop = true;
            }
        }
    }
    public override void Play(Vector3 Pos)
    {
        if (PSystem != null)
        {
            PSystem.Play();
        }
        if (sprite != null)
        {
            if(TA!=null)
            {
                TA.ResetToBeginning();
                TA.PlayForward();
                
            }
            else
            sprite.enabled = true;
        }
    }
}
