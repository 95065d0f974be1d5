// Stand-in for UnityEngine.Physics, Ray, RaycastHit, Collider, BoxCollider and MeshCollider (Unity engine). Nothing is simulated: a raycast hits what the host's tap touches in that frame (its
// enabled collider, if its layer is in the mask), or, through the screen's centre, what the host aims at (Player.Aim), and
// nothing otherwise. Colliders only touch: each physics step,
// enabled colliders of two objects whose boxes overlap (BoxCollider center and size, else a unit box, placed and
// scaled by the transform, axis-aligned) are in contact; nothing pushes anything, so a contact is reported as a
// trigger to both objects with the other's collider: OnTriggerEnter as it begins, OnTriggerStay, OnTriggerExit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 m_Origin;
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class MeshCollider : Collider
    {
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = -5;
        static HashSet<KeyValuePair<Collider, Collider>> s_Touching = new HashSet<KeyValuePair<Collider, Collider>>();
        internal static GameObject s_Aimed;   // what the AR camera's crosshair is on (Player.Aim)

        internal static void Step()
        {
            List<Collider> all = new List<Collider>();
            foreach (Object o in Engine.FindObjects(typeof(Collider), true))
                if (((Collider)o).enabled) all.Add((Collider)o);
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
                        now.Add(all[i].GetInstanceID() < all[j].GetInstanceID() ? new KeyValuePair<Collider, Collider>(all[i], all[j]) : new KeyValuePair<Collider, Collider>(all[j], all[i]));
            foreach (KeyValuePair<Collider, Collider> p in now)
                Contact(p, s_Touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (KeyValuePair<Collider, Collider> p in s_Touching)
                if (!now.Contains(p)) Contact(p, "OnTriggerExit");
            s_Touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 ca = Center(a), cb = Center(b), ea = Extents(a), eb = Extents(b);
            return Math.Abs(ca.x - cb.x) < ea.x + eb.x && Math.Abs(ca.y - cb.y) < ea.y + eb.y && Math.Abs(ca.z - cb.z) < ea.z + eb.z;
        }

        static Vector3 Center(Collider c)
        {
            BoxCollider box = c as BoxCollider;
            return c.transform.TransformPoint(box != null ? box.center : Vector3.zero);
        }

        static Vector3 Extents(Collider c)
        {
            BoxCollider box = c as BoxCollider;
            Vector3 size = Vector3.Scale(box != null ? box.size : Vector3.one, c.transform.lossyScale);
            return new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
        }

        static void Contact(KeyValuePair<Collider, Collider> pair, string message)
        {
            if (!Object.IsAlive(pair.Key) || !Object.IsAlive(pair.Value)) return;
            Tell(pair.Key, pair.Value, message);
            Tell(pair.Value, pair.Key, message);
        }

        // The message to the scripts of the collider's object that have it.
        static void Tell(Collider self, Collider other, string message)
        {
            if (!self.gameObject.activeInHierarchy) return;
            foreach (Component c in self.gameObject.m_Components.ToArray())
                if (!c.m_Destroyed && Messages.Find(c.GetType(), message) != null) Messages.Invoke(c, message, other, true);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            GameObject target = Input.TapTarget;
            Camera cam = Camera.main;
            if (Object.IsAlive(s_Aimed) && cam != null && Vector3.Angle(ray.direction, cam.transform.forward) < 1f) target = s_Aimed;
            if (target == null || !target.activeInHierarchy || (layerMask & (1 << target.layer)) == 0) return false;
            Collider col = null;
            foreach (Component c in target.FindAllLocal(typeof(Collider)))
                if (((Collider)c).enabled) { col = (Collider)c; break; }
            if (col == null) return false;
            Vector3 p = target.transform.position;
            float d = Vector3.Distance(ray.origin, p);
            if (d > maxDistance) return false;
            hitInfo.m_Collider = col;
            hitInfo.point = p;
            hitInfo.distance = d;
            return true;
        }
    }
}
