/*
 * Pooled prop effect that flies from where it is played toward a fixed end point. It reuses
 * AnsEffect's pool and Stop. Play places the copy and hands both end positions to a
 * PropEffectUIBehavoir for its path.
 */
using UnityEngine;

public class PropEffect : AnsEffect
{
    /// <summary>
    /// End transform; its position is read at each Play, so a moved end point is picked up on the
    /// next play.
    /// </summary>
    protected Transform aar;
    public PropEffect(GameObject effectobj, Transform Trans,Transform _endpoint) : base(effectobj, Trans)
    {
        aar = _endpoint;
    }
    /// <summary>
    /// Trans[0]为播放者 Trans[1]为特效播放位置
    /// </summary>
    /// <param name="Trans"></param>
    /// <returns></returns>
    public override GameObject Play(params Transform[] Trans)
    {
        // Two or more transforms are accepted and extras are ignored. Trans[0] is the parent and
        // Trans[1] gives placement and the path start.
        if (Trans.Length >= 2)
        {
            Transform Pparent = Trans[0];
            Transform pos = Trans[1];
            GameObject go = InstantiateObj();
            // Here the copy is activated before it is moved into place.
            go.SetActive(true);
            SetInstantiateTranform(go, Pparent, pos);
            SetInstantiateCom(go, pos.position, aar.position);
            return go;
        }
        return null;
    }
    protected override void SetInstantiateCom(GameObject go, params object[] data)
    {
        PropEffectUIBehavoir aeuibh = go.GetComponent<PropEffectUIBehavoir>();
        if (aeuibh == null)
        {
            aeuibh = go.AddComponent<PropEffectUIBehavoir>();
        }
        aeuibh.anseffect = this;
        // Both entries are cast to Vector3; with fewer than two, no path is set.
        if (data.Length >= 2)
        {
            Vector3 vector3Start = (Vector3)data[0];
            Vector3 vector3End = (Vector3)data[1];
            aeuibh.SetPath(vector3Start, vector3End);
        }
    }
    public override void Stop(GameObject go)
    {
        base.Stop(go);
    }


}
