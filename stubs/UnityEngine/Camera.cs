// Stand-in for UnityEngine.Camera (Unity engine): renders nothing; keeps its field of view and converts between
// world and screen points with a plain pinhole model over Screen's size. Camera.main is the first enabled camera
// tagged "MainCamera" in the active hierarchy.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The clip planes are fixed at Unity's default distances, unlike Unity's Camera, whose
        /// nearClipPlane and farClipPlane can be set; this stub has neither property.
        /// </summary>
        const float Near = 0.3f, Far = 1000f;

        public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindObjects(typeof(Camera), true))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        /// <summary>
        /// This is the screen's width over its height (1 when the height is 0) and cannot be set,
        /// unlike Unity's Camera.aspect, which can be.
        /// </summary>
        static float Aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = Math.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
            float nx = v.x / (z * TanHalf * Aspect);
            float ny = v.y / (z * TanHalf);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx = Screen.width > 0 ? 2f * position.x / Screen.width - 1f : 0f;
            float ny = Screen.height > 0 ? 2f * position.y / Screen.height - 1f : 0f;
            float z = position.z;
            return transform.position + transform.rotation * new Vector3(nx * TanHalf * Aspect * z, ny * TanHalf * z, z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, Near));
            return new Ray(near, near - transform.position);
        }

        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(transform.rotation), Vector3.one)
                    * Matrix4x4.TRS(-transform.position, Quaternion.identity, Vector3.one);
                m.m20 = -m.m20; m.m21 = -m.m21; m.m22 = -m.m22; m.m23 = -m.m23;
                return m;
            }
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                Matrix4x4 m = new Matrix4x4();
                m.m00 = 1f / (TanHalf * Aspect);
                m.m11 = 1f / TanHalf;
                m.m22 = -(Far + Near) / (Far - Near);
                m.m23 = -2f * Far * Near / (Far - Near);
                m.m32 = -1f;
                return m;
            }
        }
    }
}
