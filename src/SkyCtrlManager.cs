/*
 * Keeps this skybox object 100 units ahead of the main camera in camera space. Each frame
 * isDeviate is asked separately about x and y for the point -transform.forward*100. Where it
 * reports deviation, the coordinate from the matching callback replaces the current camera-space
 * one. The object is then repositioned and turned to face the camera.
 */
using UnityEngine;

/// <summary>
/// 天空盒子的运动控制
/// </summary>
public class SkyCtrlManager : UIBase
{
    DeviatePromp dpromp;
    Transform CamT;
    Quaternion lefthorrotate;
    Quaternion righthorrotate;
    Quaternion leftvecrotate;
    Quaternion rightvecrotate;
    public bool isdx = false;
    public bool isdy=false;
    Vector3 valrotatex;
    Vector3 valrotatey;
    Vector3 curloPos;
    void Start()
    {
        m_Start();
    }
    public override void m_Start()
    {
        dpromp = new DeviatePromp(10f, 30f);
        Camera cam = Camera.main;
        CamT = cam.transform;
    }
    // Update is called once per frame
    void Update()
    {
        isdx = dpromp.isDeviate(CamT, -transform.forward*100f, 0, 2, GetLPosx);
        isdy = dpromp.isDeviate(CamT, -transform.forward*100f, 2, 0, GetLPosy);
        curloPos = CamT.InverseTransformPoint(transform.position);
       // Only x and y are adjusted; camera-space z is always reset to 100.
       transform.position = CamT.TransformPoint(isdx ? valrotatex.x : curloPos.x, isdy?valrotatey.y:curloPos.y,100);
       transform.LookAt(CamT.position);
    }
    /// <summary>
    /// 得到校正后的偏向x角
    /// </summary>
    /// <param name="data"></param>
    void GetLPosx(object data)
    {
        Vector3 val = (Vector3)data;
        valrotatex = val;
    }
    /// <summary>
    /// 得到校正后的偏向y角
    /// </summary>
    /// <param name="data"></param>
    void GetLPosy(object data)
    {
        Vector3 val = (Vector3)data;
        valrotatey = val;
    }

}
