/*
 * Makes the main camera follow this object's rotation only on the axes for which dpromp.isDeviate
 * returns true. Each frame it adds this object's change in local Euler angles to the camera's yaw
 * when isdx is set and to its pitch when isdy is set, and copies the roll directly.
 */
using UnityEngine;

public class gyroscopeLimite : UIBase
{
    DeviatePromp dpromp;
    //视角和参考的点
    Transform PoiT, RotT;
    bool isdx, isdy;
    Vector3 rot, currotate, prerotate;
    public float ang = 15f;
    void Start()
    {
        m_Start();
    }
    public override void m_Start()
    {
        Camera cam = Camera.main;
        RotT = cam.transform;//小人视角
        PoiT = this.transform;
        prerotate = PoiT.localEulerAngles;
        dpromp = new DeviatePromp(cam.fieldOfView, ang);
    }

    void Update()
    {
        //获取陀螺仪数据
        isdx = dpromp.isDeviate(PoiT, RotT.forward * 100, 0, 2, null);
        isdy = dpromp.isDeviate(PoiT, RotT.forward * 100, 2, 0, null);
        currotate = PoiT.localEulerAngles;
        rot.y = isdx ? RotT.localEulerAngles.y + Mathf.DeltaAngle(prerotate.y, currotate.y) : RotT.localEulerAngles.y;
        rot.x = isdy ? RotT.localEulerAngles.x + Mathf.DeltaAngle(prerotate.x, currotate.x) : RotT.localEulerAngles.x;
        rot.z = PoiT.localEulerAngles.z;
        RotT.rotation = Quaternion.Euler(rot);

        // Saved last so that the next frame's difference covers exactly one frame.
        prerotate = PoiT.localEulerAngles;
    }




}
