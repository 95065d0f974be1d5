/*
 * Each frame turns this arrow about its z axis toward the point 100 units along Point's forward,
 * as seen in the main camera's x-y plane.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 偏离视线箭头提示行为
/// </summary>
public class DPrompUIBehaivoir : MonoBehaviour
{

    private Vector3 targetPos;//目标点
    private Transform Cam;//摄像机位置
    private Transform point;//根节点


    private void Start()
    {
        Cam = Camera.main.transform;
        point = transform.root != null ? transform.root.Find("Point") : transform.root;
    }

    private void Update()
    {
        Vector3 targRelativeP = Cam.InverseTransformPoint(point.forward * 100f);
        targetPos = -targRelativeP;
        targetPos.z = 0f;
        // Negating the offset and then adding 180 degrees cancel out. A target at camera-local (1,
        // 0) gives atan2(0, -1) = 180, plus 180, so rotation 0.
        float deg = Mathf.Atan2(targetPos.y, targetPos.x) * Mathf.Rad2Deg;
        transform.localRotation = Quaternion.Euler(0f, 0f, deg + 180f);
    }
}
