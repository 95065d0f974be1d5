/*
 * Decides whether a world point lies outside a view region around a transform's forward axis,
 * widened by a margin angle. The constructor fixes the vertical and horizontal limit angles from
 * the field of view, the margin and the screen aspect at that moment. isDeviate compares the
 * point's local offset with those limits and can report a clamped edge position through a
 * callback.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
///  提示类，用于判定是否在用户视角视范围内
/// </summary>
public class DeviatePromp
{
    /// <summary>
    /// 视角偏差角
    /// </summary>
    public float deviateAngle { get; private set; }
    /// <summary>
    /// 水平方向角的视野范围
    /// </summary>
    public float HorAngle { get; private set; }
    /// <summary>
    /// 垂直方向角的视野范围
    /// </summary>
    public float VecAngle { get; private set; }

    private float fieldview;///视野范围


    private Vector3[] Veces;

    public DeviatePromp(float _fieldview, float _deviateAngle)
    {
        fieldview = _fieldview;
        deviateAngle = _deviateAngle;
        Veces = new Vector3[4];
        VecAngle = _fieldview + _deviateAngle;
        HorAngle = -1f;
        // HorAngle is set to -1 just above, so this branch always runs. Example: field of view 10
        // on a 1920x1080 screen gives XOY = tan 5° × 1.778 ≈ 0.155, an angle of about 8.8°, and
        // with margin 35 a HorAngle of about 43.8°.
        if (HorAngle < 0f)
        {
            float XOY = Mathf.Tan((fieldview / 2f) * Mathf.Deg2Rad) * Screen.width / Screen.height;
            Vector3 Ve = Vector3.forward - Vector3.right * XOY;
            HorAngle = Vector3.Angle(Ve, Vector3.forward) + deviateAngle;
        }

    }

    /// <summary>
    /// 检测头戴设备的视野范围中是否包含了该点
    /// </summary>
    /// <param name="Tran"></param>
    /// <param name="targetVec"></param>
    /// <returns></returns>
    public bool isDeviate(Transform Tran, Vector3 targetVec, int xdir = 0, int ydir = 0, UnityAction<object> call = null)
    {
        // For each axis, 0 accepts either side, 1 only the positive side, -1 only the negative
        // side, and 2 ignores that axis.
        xdir = Mathf.Clamp(xdir, -1, 2);
        ydir = Mathf.Clamp(ydir, -1, 2);
        Debug.DrawRay(Vector3.zero, Tran.forward * 1000f, Color.green);
        Debug.DrawRay(Vector3.zero, targetVec * 1000f, Color.red);
        Vector3 relativeP = Tran.InverseTransformPoint(targetVec);
        Debug.DrawRay(targetVec, Tran.forward * relativeP.z - targetVec, Color.yellow);
        float z = Mathf.Abs(relativeP.z);
        // The vertical limit uses half of VecAngle, the horizontal limit all of HorAngle. With
        // VecAngle 45 and depth 100, the y limit is 100 × tan 22.5° ≈ 41.4, so a target 50 up is
        // deviated.
        float y = Mathf.Abs(z * Mathf.Tan(VecAngle * 0.5f * Mathf.Deg2Rad));
        float x = Mathf.Abs(z * Mathf.Tan(HorAngle * Mathf.Deg2Rad));
        ///后方判断


        bool flag = false;
        // A point behind the transform always counts as deviated, whatever xdir and ydir say.
        if (relativeP.z < 0f)
        {

            // The callback gets the x and y limits, signed like the target's offset (zero where
            // the offset is zero), with the real depth: a point on the edge of the allowed region.
            if (call != null)
            {
                Vector3 vv = new Vector3(relativeP.x > 0f ? x : relativeP.x == 0f?0f:-x, relativeP.y > 0f ? y : relativeP.y == 0f ? 0f : -y, relativeP.z);
                call(vv);
            }
            return true;
        }

        if (xdir != 2 && ydir != 2)
            flag = (Mathf.Abs(relativeP.x) > x && xdir * relativeP.x >= 0f) || (Mathf.Abs(relativeP.y) > y && ydir * relativeP.y >= 0f);
        else if (xdir == 2 && ydir != 2)
            flag = Mathf.Abs(relativeP.y) > y && ydir * relativeP.y >= 0f;
        else if (xdir != 2 && ydir == 2)
            flag = Mathf.Abs(relativeP.x) > x && xdir * relativeP.x >= 0f;
        else if(xdir==2&&ydir==2)
            flag = false;

        if (flag && call != null)
        {
            Vector3 vv = new Vector3(relativeP.x > 0f ? x : relativeP.x == 0f ? 0f : -x, relativeP.y > 0f ? y : relativeP.y == 0f ? 0f : -y, relativeP.z);
            call(vv);
        }
        return flag;
    }

    //更新水平方向视野
    private void UpdateHor(Vector3 relativeForward, Vector3 relativeright)
    {
        float XOY = Mathf.Tan((fieldview / 2) * Mathf.Deg2Rad) * Screen.width / Screen.height;
        ///投影点
        float Angle = Vector3.Angle(relativeForward - relativeright * XOY, relativeForward) + deviateAngle;
        //水平区域Vector
        Veces[0] = relativeForward - relativeright * Mathf.Tan(Angle * Mathf.Deg2Rad);
        Veces[1] = relativeForward + relativeright * Mathf.Tan(Angle * Mathf.Deg2Rad);
    }
    //更新垂直方向视野
    private void UpdateVec(Vector3 relativeForward, Vector3 relativeUp)
    {
        Veces[2] = relativeForward + relativeUp * Mathf.Tan(((fieldview / 2) + deviateAngle) * Mathf.Deg2Rad);
        Veces[3] = relativeForward - relativeUp * Mathf.Tan(((fieldview / 2) + deviateAngle) * Mathf.Deg2Rad);
    }


}
