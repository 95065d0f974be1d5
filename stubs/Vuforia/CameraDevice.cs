// Stand-in for the Vuforia AR SDK (5.x/6.x era) camera and video-background API: CameraDevice, Image (with
// PIXEL_FORMAT) and VuforiaRenderer. There is no camera here: the device keeps its state (initialised, started,
// direction, requested frame formats) and renders nothing; a frame it hands out is a blank picture
// of its video size.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public class Image
    {
        public enum PIXEL_FORMAT
        {
            RGB888
        }

        internal Image(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>Copies the frame into the texture, which takes the frame's size. With no camera the frame is blank.</summary>
        public void CopyToTexture(Texture2D texture)
        {
            texture.LoadImage(new Texture2D(Width, Height).EncodeToPNG());
        }
    }

    public class CameraDevice
    {
        public enum CameraDirection
        {
            CAMERA_BACK,
            CAMERA_FRONT
        }

        public enum FocusMode
        {
            FOCUS_MODE_CONTINUOUSAUTO
        }

        private const int VideoWidth = 640;
        private const int VideoHeight = 480;

        private static CameraDevice sInstance;
        private readonly List<Image.PIXEL_FORMAT> mFrameFormats = new List<Image.PIXEL_FORMAT>();
        private bool mInitialized;
        private bool mStarted;
        private CameraDirection mDirection;

        public static CameraDevice Instance
        {
            get
            {
                if (sInstance == null)
                    sInstance = new CameraDevice();
                return sInstance;
            }
        }

        internal bool IsStarted { get { return mStarted; } }

        public bool Init(CameraDirection cameraDirection)
        {
            if (mInitialized)
                return false;
            mInitialized = true;
            mDirection = cameraDirection;
            Debug.Log("Vuforia: camera " + mDirection + " initialised");
            return true;
        }

        public bool Deinit()
        {
            if (!mInitialized)
                return false;
            Stop();
            mInitialized = false;
            return true;
        }

        public bool Start()
        {
            if (!mInitialized)
                return false;
            mStarted = true;
            return true;
        }

        public bool Stop()
        {
            if (!mStarted)
                return false;
            mStarted = false;
            return true;
        }

        public bool SetFocusMode(FocusMode mode)
        {
            return mInitialized;
        }

        public bool SetFrameFormat(Image.PIXEL_FORMAT format, bool enabled)
        {
            if (enabled && !mFrameFormats.Contains(format))
                mFrameFormats.Add(format);
            else if (!enabled)
                mFrameFormats.Remove(format);
            return true;
        }

        /// <summary>The current frame in that format, or null while the camera is stopped or the format was not requested.</summary>
        public Image GetCameraImage(Image.PIXEL_FORMAT format)
        {
            if (!mStarted || !mFrameFormats.Contains(format))
                return null;
            return new Image(VideoWidth, VideoHeight);
        }
    }

    public class VuforiaRenderer
    {
        public enum VideoBackgroundReflection
        {
            DEFAULT,
            ON,
            OFF
        }

        public struct VideoBGCfgData
        {
            public VideoBackgroundReflection reflection;
        }

        private static VuforiaRenderer sInstance;
        private VideoBGCfgData mConfig;
        private bool mPaused;

        public static VuforiaRenderer Instance
        {
            get
            {
                if (sInstance == null)
                    sInstance = new VuforiaRenderer();
                return sInstance;
            }
        }

        public VideoBGCfgData GetVideoBackgroundConfig()
        {
            return mConfig;
        }

        public void SetVideoBackgroundConfig(VideoBGCfgData config)
        {
            mConfig = config;
        }

        public void Pause(bool pause)
        {
            mPaused = pause;
        }
    }
}
