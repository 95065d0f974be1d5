/*
 * Sets renderQueue on the shared materials of this object's renderer and of the renderers that
 * Formula.RegistorCom adds to the list. This runs once in Awake, or again whenever UpdateRenderQ
 * is called.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 排序的作用, 需要找指定的renderer排队, 以便调整层级关系
/// </summary>
public abstract class SortUtil : MonoBehaviour
{
    public int renderQueue = 10;
    List<Renderer> _renderers;
    protected virtual void Awake()
    {
        UpdateRenderQ();
    }

    public void UpdateRenderQ()
    {
        _renderers = new List<Renderer>();
        if (GetComponent<Renderer>() != null)
            _renderers.Add(GetComponent<Renderer>());
        Formula.RegistorCom<Renderer>(ref _renderers, transform, null);


        for (int i = 0; i < _renderers.Count; i++)
        {
            var tempRenderer = _renderers[i];
            if (tempRenderer != null && tempRenderer.sharedMaterial != null)
            {
                // Writes the shared material, so every object using that material gets the same
                // queue.
                tempRenderer.sharedMaterial.renderQueue = renderQueue;
            }
        }
    }
}
