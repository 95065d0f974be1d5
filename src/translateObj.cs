/*
 * Lets touch input turn and scale the object this sits on, but only once GameManage.instance
 * exists and CanTranslateModel() returns true. A one-finger drag spins it about the world up axis
 * by rotateSpeed degrees per pixel. A two-finger pinch scales it evenly, always as a multiple of
 * its Start scale, and lastDistance carries the finger gap from frame to frame.
 */
using UnityEngine;

/// <summary>
/// 手指操作 AR 模型：单指左右拖动旋转，双指捏合缩放（相机到位后 GameManage.CanTranslateModel 才可操作）
/// </summary>
public class translateObj : MonoBehaviour
{
    public float rotateSpeed = 0.3f;
    public float minScale = 0.5f;
    public float maxScale = 2f;

    Vector3 startScale;
    float lastDistance;

    void Start()
    {
        startScale = transform.localScale;
    }

    void Update()
    {
        if (GameManage.instance == null || !GameManage.instance.CanTranslateModel())
            return;
        if (Input.touchCount == 1)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Moved)
                transform.Rotate(0f, -t.deltaPosition.x * rotateSpeed, 0f, Space.World);
        }
        else if (Input.touchCount == 2)
        {
            Touch t0 = Input.GetTouch(0);
            Touch t1 = Input.GetTouch(1);
            float distance = Vector2.Distance(t0.position, t1.position);
            // The first two-finger frame, or any frame after a reset, only records the gap, so
            // scaling starts from the next frame's ratio.
            if (t0.phase == TouchPhase.Began || t1.phase == TouchPhase.Began || lastDistance <= 0f)
            {
                lastDistance = distance;
                return;
            }
            if (startScale.x == 0f)
                return;
            // Only x is read, so the scale is taken as uniform. For example, at 1.5 times
            // startScale with the gap going from 100 to 120 pixels, s = 1.5 × 1.2 = 1.8; anything
            // past maxScale 2 stays at 2.
            float s = Mathf.Clamp(transform.localScale.x / startScale.x * distance / lastDistance, minScale, maxScale);
            transform.localScale = startScale * s;
            lastDistance = distance;
        }
        else
        {
            // Zero means no pinch is under way, so the next pinch records a fresh gap first.
            lastDistance = 0f;
        }
    }
}
