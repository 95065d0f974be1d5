/*
 * Destroys every object listed in gameobjects when DestroyGameobject is called, and does nothing
 * when the array is null.
 */
using UnityEngine;
/// <summary>
/// 这个脚本用于销毁prefab时销毁prefab上的附加物体，比如音效、特效。
/// </summary>
public class DestroyPrefab : MonoBehaviour 
{
    public GameObject[] gameobjects;

    public void DestroyGameobject()
    {
        if (gameobjects!=null)
        {
            for (int i=0; i<gameobjects.Length; i++)
            {
                Destroy(gameobjects[i]);
            }
        }
    }
}
