/*
 * Turns the object with the device gyroscope each frame, negating the attitude's z and w and then
 * rotating 90 degrees about x.
 */
using UnityEngine;

/// <summary>
/// 识别图丢失时挂在 AR 相机上，用陀螺仪转动相机
/// </summary>
public class GyroController : MonoBehaviour
{
    // 设备姿态（右手系，屏幕朝上为原点）转成相机朝前
    readonly Quaternion baseRotation = Quaternion.Euler(90f, 0f, 0f);

    void Start()
    {
        Input.gyro.enabled = true;
    }

    void Update()
    {
        Quaternion att = Input.gyro.attitude;
        transform.localRotation = baseRotation * new Quaternion(att.x, att.y, -att.z, -att.w);
    }
}
