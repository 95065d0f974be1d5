/*
 * Editor helper. When atlas is set in the inspector, OnValidate walks this transform and all its
 * descendants depth-first and points every UISprite at that atlas. It then re-applies the sprite
 * name read before the swap.
 */
using UnityEngine;

public class BehaviourScript : MonoBehaviour
{
    public float kk;
    public UIAtlas atlas;

    public void OnValidate()
    {
        if (atlas != null)
        {
            SetAtlas(transform);
        }
    }

    private void SetAtlas(Transform Trans)
    {
        UISprite sp = Trans.GetComponent<UISprite>();
        if (sp != null)
        {
            string name = sp.spriteName;
            sp.atlas = atlas;
            sp.spriteName = name;
        }

        for (int i = 0; i < Trans.childCount; i++)
        {
            SetAtlas(Trans.GetChild(i));
        }
    }
}
