// Stand-in for DOTween's shortcut extensions (DG.Tweening): the DO* methods the app calls on a Transform
// (DOMove, DOLocalMove, DOLocalPath) and on any component (DOPause, DOKill), with PathType and PathMode.
// A path runs from the transform's position at the tween's start through the given waypoints on a Catmull-Rom
// curve, at a speed even over the distance between waypoints.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType
    {
        CatmullRom
    }

    public enum PathMode
    {
        Full3D
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.position,
                (t, loop) => target.position = start + (endValue - start) * (loop + t)));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration,
                () => start = target.localPosition,
                (t, loop) => target.localPosition = start + (endValue - start) * (loop + t)));
        }

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType,
            PathMode pathMode, int resolution, Color? gizmoColor)
        {
            List<Vector3> points = new List<Vector3>();
            return DOTween.Add(new Tweener(target, duration,
                () =>
                {
                    points.Add(target.localPosition);
                    points.AddRange(path);
                },
                (t, loop) => target.localPosition = PointOnPath(points, t) + (points[points.Count - 1] - points[0]) * loop));
        }

        public static int DOPause(this Component target)
        {
            return DOTween.ForTarget(target, false, false);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.ForTarget(target, true, complete);
        }

        /// <summary>The point at fraction t of a Catmull-Rom curve through the points, t spread by the distance between points.</summary>
        private static Vector3 PointOnPath(List<Vector3> points, float t)
        {
            if (points.Count == 1)
                return points[0];
            float total = 0f;
            for (int i = 1; i < points.Count; i++)
                total += Vector3.Distance(points[i - 1], points[i]);
            float at = Mathf.Clamp01(t) * total;
            int segment = 0;
            float length = Vector3.Distance(points[0], points[1]);
            while (segment < points.Count - 2 && at > length)
            {
                at -= length;
                segment++;
                length = Vector3.Distance(points[segment], points[segment + 1]);
            }
            float u = length > 0f ? Mathf.Clamp01(at / length) : 1f;
            Vector3 p0 = points[Mathf.Max(segment - 1, 0)];
            Vector3 p1 = points[segment];
            Vector3 p2 = points[segment + 1];
            Vector3 p3 = points[Mathf.Min(segment + 2, points.Count - 1)];
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u)
                + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
        }
    }
}
