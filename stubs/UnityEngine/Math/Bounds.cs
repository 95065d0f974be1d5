// Stand-in for UnityEngine.Bounds (Unity's axis-aligned bounding box value type).
namespace UnityEngine
{
    /// <summary>
    /// Only center, size, Encapsulate and ToString are kept; Unity's Bounds also has extents, min,
    /// max, Contains and Intersects.
    /// </summary>
    public struct Bounds
    {
        public Vector3 center;
        Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; m_Extents = size * 0.5f; }

        public Vector3 size { get => m_Extents * 2f; set => m_Extents = value * 0.5f; }

        public void Encapsulate(Vector3 point)
        {
            Vector3 lo = center - m_Extents, hi = center + m_Extents;
            lo = new Vector3(Mathf.Min(lo.x, point.x), Mathf.Min(lo.y, point.y), Mathf.Min(lo.z, point.z));
            hi = new Vector3(Mathf.Max(hi.x, point.x), Mathf.Max(hi.y, point.y), Mathf.Max(hi.z, point.z));
            center = (lo + hi) * 0.5f;
            m_Extents = (hi - lo) * 0.5f;
        }

        public override string ToString() => "Center: " + center + ", Extents: " + m_Extents;
    }
}
