/*
 * Sets the blur material's _BlurSize to blurSize while the component is enabled and to 0 when it
 * is disabled, so a new blurSize only takes effect on the next enable.
 */
using UnityEngine;

/// <summary>
/// 相机上的模糊效果开关：启用时把模糊材质的强度设为 blurSize，停用时设回 0
/// </summary>
public class BoxBlurShaderCtrl : MonoBehaviour
{
    public Material blurMaterial;
    public float blurSize = 1f;

    void OnEnable()
    {
        if (blurMaterial != null)
            blurMaterial.SetFloat("_BlurSize", blurSize);
    }

    void OnDisable()
    {
        if (blurMaterial != null)
            blurMaterial.SetFloat("_BlurSize", 0f);
    }
}
