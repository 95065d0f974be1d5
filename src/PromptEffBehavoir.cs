/*
 * Restarts the TweenAlpha fade from its beginning whenever the effect object is enabled.
 */
using UnityEngine;

public class PromptEffBehavoir : AddCoinsEffBehavoir
{
    protected override void OnEnable()
    {
        base.OnEnable();
        TweenAlpha tp = GetComponent<TweenAlpha>();
        tp.ResetToBeginning();
        tp.PlayForward();
    }
}
