/*
 * Flies a prop effect along a curved path. SetPath starts a coroutine that builds a three-point
 * path in the parent's local space, waits half a second, then tweens along it with DOTween over
 * timer seconds. On completion, Dispose dispatches "GetPropEff" with Pindex before the base
 * disposal.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class PropEffectUIBehavoir : AnsEffectUIBehavoir
{
    protected int Pindex;
    protected Vector3[] path;
    public void SetPath(Vector3 StartPoint, Vector3 EndPoint)
    {
        StartCoroutine(Play(StartPoint,EndPoint));

    }
    protected virtual IEnumerator Play(Vector3 StartPoint, Vector3 EndPoint)
    {
        if(path==null)
        {
            path = new Vector3[3];
        }
        path[0] = transform.parent.InverseTransformPoint(StartPoint);
        path[2] = transform.parent.InverseTransformPoint(EndPoint);
        // The midpoint is lifted by a tenth of the world distance, so endpoints 20 units apart
        // raise it by 2 on local y.
        float dper4 = Vector3.Distance(StartPoint, EndPoint) / 10f;
        Vector3 cvec = (path[2] - path[0]) * 0.5f;
        Vector3 cpos = path[0] + cvec;
        cpos.y += dper4;
        path[1] = cpos;
        yield return new WaitForSeconds(0.5f);
        transform.DOLocalPath(path, timer, PathType.CatmullRom, PathMode.Full3D, 10, Color.red).SetLoops(1, LoopType.Incremental).SetEase(Ease.Linear).OnComplete(Dispose);
    }
    protected void Awake()
    {
        m_Start();
    }
    public override void Dispose()
    {
        m_Dispose();
        base.Dispose();

    }
    protected virtual void m_Dispose()
    {
        GameFacade.Instance.dispatchEvent("GetPropEff", new object[] { this.Pindex });

    }

}
