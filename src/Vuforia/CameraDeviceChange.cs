/*
 * Listens for "CAMERA_DEVICE_CHANGE" through EventListener and, on each event, switches between
 * the back and front cameras. Each switch restarts the camera device, mirrors the video background
 * only for the front camera, and passes the new direction on to GameManage. Two seconds after
 * Start it requests continuous autofocus. mirror() separately turns background reflection on and
 * alternates the renderer pause argument.
 */
using System.Collections;
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    /// <summary>
    /// 摄像头镜像翻转控制脚本
    /// </summary>
    public class CameraDeviceChange : MonoBehaviour
    {
        /// <summary>
        /// 跟随的摄像机
        /// </summary>
        private bool m_cameradirction = false;
        /// <summary>
        /// 跟随摄像机的标识，默认镜像翻转
        /// </summary>
        private bool b = false;
        void Awake()
        {

        }

        void Start()
        {
            EventListener.registerEvent("CAMERA_DEVICE_CHANGE", SetCamera);
            StartCoroutine(SetFocusMode());
        }
        IEnumerator SetFocusMode()
        {
            // SetFocusMode returns whether the mode was accepted; that result does not touch b.
            yield return new WaitForSeconds(2F);
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }
        void Update()
        {

        }
        void OnDestroy()
        {
            EventListener.deleteEvent("CAMERA_DEVICE_CHANGE", SetCamera);
        }
        /// <summary>
        /// 切换是否按镜像翻转转到AR前端，翻转摄像机源角度
        /// </summary>
        public void mirror()
        {
            // The camera is stopped while the background config changes and started again
            // afterwards.
            CameraDevice.Instance.Stop();
            VuforiaBehaviour vuforiaBehaviour = (VuforiaBehaviour)FindObjectOfType(typeof(VuforiaBehaviour));
            VuforiaRenderer.VideoBGCfgData config = VuforiaRenderer.Instance.GetVideoBackgroundConfig();
            config.reflection = VuforiaRenderer.VideoBackgroundReflection.ON;
            VuforiaRenderer.Instance.SetVideoBackgroundConfig(config);
            VuforiaRenderer.Instance.Pause(b);
            // Flipping b after each call makes the next Pause call get the opposite value.
            b = !b;
            CameraDevice.Instance.Start();

        }
        /// <summary>
        /// 接收事件，翻转摄像机设置
        /// </summary>
        public void SetCamera(object data)
        {
            ValnoniaDebug.Log("切换摄像头");
            //调用CameraDevice.Instance.Deinit(); 在中间的切换做个避免无法识别的问题，我不知道为什么，不知道怎么解决，也没有在网上找到问题的解决方法
            //KeyWord：识别图跟随摄像机移动，设备法识别
            m_cameradirction = !m_cameradirction;
            CameraDevice.CameraDirection cam = m_cameradirction ? CameraDevice.CameraDirection.CAMERA_FRONT : CameraDevice.CameraDirection.CAMERA_BACK;
            // The camera must be stopped and deinitialized before it is initialized with the new
            // direction, and only then started.
            CameraDevice.Instance.Stop();
            CameraDevice.Instance.Deinit();
            CameraDevice.Instance.Init(cam);
            CameraDevice.Instance.Start();//启动相机帧的流更新
            // The front camera picture is shown mirrored and the back camera picture is not.
            if (m_cameradirction)
            {
                VuforiaRenderer.VideoBGCfgData config = VuforiaRenderer.Instance.GetVideoBackgroundConfig();
                config.reflection = VuforiaRenderer.VideoBackgroundReflection.ON;
                VuforiaRenderer.Instance.SetVideoBackgroundConfig(config);
            }
            else
            {
                VuforiaRenderer.VideoBGCfgData config = VuforiaRenderer.Instance.GetVideoBackgroundConfig();
                config.reflection = VuforiaRenderer.VideoBackgroundReflection.OFF;
                VuforiaRenderer.Instance.SetVideoBackgroundConfig(config);
            }
            if (m_cameradirction)
            {
                // SetEndRotation receives true for the front camera and false for the back one;
                // ControlARMainCamera receives true in both cases.
                GameManage.instance.SetEndRotation(true);
                GameManage.instance.ControlARMainCamera(true);
            }
            else
            {
                GameManage.instance.SetEndRotation(false);
                GameManage.instance.ControlARMainCamera(true);
            }   


        }

    }
}
