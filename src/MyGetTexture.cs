/*
 * Copies the whole screen into a new RGB24 texture and sets it as this object's renderer material
 * texture; without a Renderer the texture is still made but not used.
 */
using UnityEngine;

/// <summary>
/// 涂色模型：把这一帧画面（相机里涂好色的卡片）取成贴图给模型
/// </summary>
public class MyGetTexture : MonoBehaviour
{
    /// <summary>
    /// 要在 WaitForEndOfFrame 之后调用（Modelmanage 如此）
    /// </summary>
    public void GetTexture()
    {
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        tex.Apply();
        Renderer r = GetComponent<Renderer>();
        if (r != null)
            r.material.mainTexture = tex;
    }
}
