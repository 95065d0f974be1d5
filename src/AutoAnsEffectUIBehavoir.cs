/*
 * Keeps the auto-answer effect alive, ignoring timer and loop, until PropAutoAns.AutoAnsRun turns
 * false or the game state reaches Finish or Loding; then it disposes the effect.
 */
using UnityEngine;

/// <summary>
/// 自动回答特效
/// </summary>
public class AutoAnsEffectUIBehavoir : AnsEffectUIBehavoir
{

    protected override void Update()
    {
        if (!isenbled) return;
        if (!PropAutoAns.AutoAnsRun)
        {
            Dispose();
            return;
        }
        //问答结束，自动问答已不需要
        if(GameFacade.Instance.gameState.GetState() == AnsState.Finish || GameFacade.Instance.gameState.GetState() == AnsState.Loding)
        {
            Dispose();
            return;
        }
    }
	
}
