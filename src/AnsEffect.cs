/*
 * Pools copies of one effect prefab so they can be reused. Play takes a parked copy or
 * instantiates a new one, places it under a parent, activates it and attaches an
 * AnsEffectUIBehavoir that points back to this effect. Stop deactivates a copy and parks it under
 * root for the next Play. The Play overload with an AudioClip builds on the array form and then
 * starts the clip on the copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnsEffect
{
    /// <summary>
    /// Parked, inactive copies waiting for reuse; InstantiateObj takes from the front and Stop
    /// appends to the end.
    /// </summary>
    protected ArrayList effectHide;
    protected GameObject _effectobj;
    /// <summary>
    /// Parent that parked copies are moved under while they wait.
    /// </summary>
    protected Transform root;
    public AnsEffect(GameObject effectobj, Transform Trans)
    {
        effectHide = new ArrayList();
        _effectobj = effectobj;
        root = Trans;
    }
    /// <summary>
    /// Trans[0]为播放者 Trans[1]为特效播放位置
    /// </summary>
    /// <param name="Trans"></param>
    /// <returns></returns>
    public virtual GameObject Play(params Transform[] Trans)
    {
        // Exactly two transforms are needed, and any other count returns null without touching the
        // pool. Trans[0] is passed as the parent and Trans[1] gives the position and rotation.
        if (Trans.Length == 2)
        {
            Transform pos=Trans[0];
            Transform Pparent = Trans[1];
            GameObject go = InstantiateObj();
            SetInstantiateTranform(go, pos, Pparent);
            go.SetActive(true);
            SetInstantiateCom(go);
            return go;
        }
        return null;
    }
    public virtual GameObject Play(Transform Trans, AudioClip clip)
    {
        // The same transform serves as both parent and placement; a copy without an AudioSource is
        // returned silently with no clip played.
        GameObject go = Play(Trans, Trans);
        if (go == null)
            return null;
        AudioSource ads = go.GetComponent<AudioSource>();
        if (ads != null)
        {
            ads.clip = clip;
            ads.Play();
        }
        return go;
    }
    public virtual void Stop(GameObject go)
    {
        go.SetActive(false);
        // The Contains check stops a copy from being parked twice, which would let two later Play
        // calls hand out the same object.
        if (!effectHide.Contains(go))
        {
            effectHide.Add(go);
            go.transform.SetParent(root);
        }
    }
    protected virtual GameObject InstantiateObj()
    {
        GameObject go;
        if (effectHide.Count > 0)
        {
            // Reuse takes the oldest parked copy; a new instance is made only when the pool is
            // empty.
            go = (GameObject) effectHide[0];
            effectHide.Remove(go);
        }
        else
        {
            go = Object.Instantiate(_effectobj);
        }
        return go;
    }
    protected virtual void SetInstantiateCom(GameObject go, params object[] data)
    {
        AnsEffectUIBehavoir aeuibh = go.GetComponent<AnsEffectUIBehavoir>();
        if (aeuibh == null)
        {
            aeuibh = go.AddComponent<AnsEffectUIBehavoir>();
        }
        // Reuses an existing behaviour on recycled copies instead of adding a second one each
        // play.
        aeuibh.anseffect = this;
    }
    protected virtual void SetInstantiateTranform(GameObject go, Transform TParent, Transform TPos)
    {
        if (go.transform.parent != TParent)
        {
            go.transform.parent = TParent;
        }
        go.transform.position = TPos.position;
        go.transform.rotation = TPos.rotation;
        // Scale is reset to one on every play, so a reused copy does not keep a scale left from
        // its previous use.
        go.transform.localScale = Vector3.one;
    }
}
