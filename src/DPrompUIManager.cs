/*
 * Shows prompUI only while GameFacade exists and the game is Answering. Even then, it shows only
 * when DeviatePromp reports the point 100 units along Point's negative forward as outside the
 * camera's allowed view.
 */
using UnityEngine;

/// <summary>
/// 偏离视线箭头提示管理器
/// 用于控制箭头提示的显示
/// </summary>
public class DPrompUIManager : UIBase
{
    public GameObject prompUI;
    private Camera Cam;//摄像机位置
    protected Transform CamT;
    protected Transform point;
    protected DeviatePromp dpromp;//偏离角度检测
    public bool isd;


    /// <summary>
    /// 初始化数据
    /// </summary>
    public override void m_Start()
    {
        // Field of view 10 and margin 35 degrees give DeviatePromp a vertical limit of 45 degrees.
        dpromp = new DeviatePromp(10f, 35f);
        Cam = Camera.main;
        CamT = Cam.transform;
        point = transform.root.Find("Point");
    }

    /// <summary>
    /// 每帧检测
    /// 检测指针是否在视野范围内
    /// </summary>
    private void Update()
    {
        if (GameFacade.Instance == null)
        {
            if (prompUI.activeInHierarchy)
            {
                prompUI.SetActive(false);
            }
            return;
        }

        if (GameFacade.Instance.gameState.GetState() != AnsState.Answering)
        {
            if (prompUI.activeInHierarchy)
            {
                prompUI.SetActive(false);
            }
            return;
        }

        isd = dpromp.isDeviate(CamT, -point.forward * 100f);
        // SetActive runs only when the wanted state differs from the current one.
        if (prompUI.activeInHierarchy != isd)
        {
            prompUI.SetActive(isd);
        }
    }

}
