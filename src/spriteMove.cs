/*
 * Plays a sprite-sheet animation when the screen is tapped. A tap that hits a collider tagged
 * "animation", checked with a ray from the object named "Camera", starts a coroutine that steps
 * the material's texture x offset through PictureNum frames spaced TimeLay apart. After each
 * start, taps are ignored for HoldTime, which is the length of the "Chufa" clip or 5 s if there is
 * none.
 */
using System.Collections;
using UnityEngine;

public class spriteMove : MonoBehaviour
{
    //偏移量
    private float offsetNum;
    //帖图参数
    private float offset;
    //射线发射源摄像机
    private Camera m_arcamera=null;
    //动画是否开始
    private bool AnimStart = false;
    //动画是否结束
    private bool AnimOK;
    //每个像素偏移
    private float EveryOffset;
    /// <summary>
    /// 图片基础材质
    /// </summary>
    public GameObject RenderMod;
    /// <summary>
    /// 序列图片画面参数
    /// </summary>
    public int PictureNum;
    /// <summary>
    /// 动画长度
    /// </summary>
    private float HoldTime = 5f;
    /// <summary>
    /// 序列图片切换速度
    /// </summary>
    public float TimeLay;
    /// <summary>
    /// 等待时间期间计时
    /// </summary>
    private float Timecout;
    /// <summary>
    /// 动画初始化
    /// </summary>
    void Start ()
    {
        Timecout = 0f;
        //动画的长度
        AnimationClip[] clips = this.transform.GetComponent<Animator>().runtimeAnimatorController.animationClips;
        foreach (AnimationClip animationClip in clips)
        {
            if (animationClip.name.Equals("Chufa"))
            {
                HoldTime = animationClip.length;

            }
        }
        AnimOK = true;
        ValnoniaDebug.Log(PictureNum);
        AnimStart = false;
        offset = RenderMod.GetComponent<Renderer>().sharedMaterial.mainTextureOffset.x;
        // The scene must contain an object named "Camera" with a Camera component, or this throws.
        GameObject obj_Cameara = GameObject.Find("Camera");
        m_arcamera = obj_Cameara.GetComponent<Camera>();
        offsetNum = 0;
        // For example, PictureNum 4 gives steps of 0.25; PictureNum 0 gives positive infinity,
        // because this is float division.
        EveryOffset = 1f / PictureNum;
    }
    /// <summary>
    /// 动画逐帧更新
    /// </summary>
    void Update()
    {
        if (AnimOK)
        {
            if ( m_arcamera!=  null)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = m_arcamera.ScreenPointToRay(Input.mousePosition);//从摄像机发出到点击坐标的射线
                    RaycastHit hitInfo;
                    if (Physics.Raycast(ray, out hitInfo))
                    {
                         // The tag is checked on the collider that was hit, not on this object, so
                         // tapping any tagged collider starts every spriteMove in the scene.
                         if(hitInfo.collider.gameObject.tag=="animation")
                        {
                            AnimStart = true;
                        }
                    }
                }
            }
        }
        // The cooldown starts in the same frame the sequence starts, not when the sequence ends.
        if (AnimOK == false)
        {
            Timecout += Time.deltaTime;
            //心型等待结束
            if (Timecout >= HoldTime)
            {
                AnimOK = true;
                Timecout = 0f;
            }
        }
        //开启序列帖图
        if (AnimStart)
        {
            StartCoroutine("starAni");
            //动画关闭
            AnimOK = false;
            AnimStart = false;
        }

    }
    /// <summary>
    /// 序列帖图更新携程
    /// </summary>
    IEnumerator starAni()
    {
        for (int i = 1; i <= PictureNum; i++)
        {
            // With 4 pictures, the offsets run 0.25, 0.5, 0.75, 1.0, each held for TimeLay
            // seconds.
            offsetNum += EveryOffset;
            offset = offsetNum;
            Vector2 a = new Vector2(offset, 0);
            // Changing sharedMaterial affects every renderer that uses the material.
            RenderMod.GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", a);
            yield return new WaitForSeconds(TimeLay);
        }
        // The next tap continues from 1 plus one step rather than from 0.
        offsetNum = 1;
    }
}
