/*
 * Runs a timed effect that fades in through its TweenAlpha, drifts by lifeVectory each second, and
 * blanks its child label when disposed.
 */
using System;
using UnityEngine;

/// <summary>
/// 加金币反馈特效
/// </summary> 
public class AddCoinsEffBehavoir : AnsEffectUIBehavoir
{
	
	/// <summary>
	/// Drift in local space, in units per second; Update scales it by Time.deltaTime.
	/// </summary>
	public Vector3 lifeVectory;

    protected override void OnEnable()
    {
        base.OnEnable();
        TweenAlpha alpha = GetComponent<TweenAlpha>();
        alpha.ResetToBeginning();
        alpha.PlayForward();
    }

    protected override void Update()
    {
        if (!isenbled||loop) return;
        if (Time.time > _timer)
        {
            Dispose();
        }
        transform.Translate(lifeVectory * Time.deltaTime, Space.Self);
    }

    public override void Dispose()
    {
        GetComponentInChildren<UILabel>().text = String.Empty;
        base.Dispose();
    }
}
