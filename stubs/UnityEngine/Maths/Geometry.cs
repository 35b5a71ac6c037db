// Part of the plain stand-in for the game engine: rays, planes and axis-aligned boxes.
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 o, d;

        public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }

        public Vector3 origin { get { return o; } set { o = value; } }
        public Vector3 direction { get { return d; } set { d = value.normalized; } }
        public Vector3 GetPoint(float distance) { return o + d * distance; }
    }

    public struct Plane
    {
        Vector3 n;
        float dist;

        public Plane(Vector3 inNormal, Vector3 inPoint) { n = inNormal.normalized; dist = -Vector3.Dot(n, inPoint); }

        public float distance { get { return dist; } }

        // False when the ray is parallel to the plane or the plane is behind it.
        public bool Raycast(Ray ray, out float enter)
        {
            float v = Vector3.Dot(ray.direction, n);
            if (Mathf.Approximately(v, 0))
            {
                enter = 0;
                return false;
            }
            enter = -(Vector3.Dot(ray.origin, n) + dist) / v;
            return enter > 0;
        }
    }

    public struct Bounds
    {
        Vector3 c, e;

        public Bounds(Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }

        public Vector3 center { get { return c; } set { c = value; } }
        public Vector3 size { get { return e * 2; } set { e = value * 0.5f; } }
        public Vector3 extents { get { return e; } set { e = value; } }
        public Vector3 min { get { return c - e; } }
        public Vector3 max { get { return c + e; } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            e = (max - min) * 0.5f;
            c = min + e;
        }

        public void Encapsulate(Vector3 p)
        {
            Vector3 a = min, b = max;
            SetMinMax(new Vector3(Mathf.Min(a.x, p.x), Mathf.Min(a.y, p.y), Mathf.Min(a.z, p.z)),
                new Vector3(Mathf.Max(b.x, p.x), Mathf.Max(b.y, p.y), Mathf.Max(b.z, p.z)));
        }

        public override string ToString() { return "Center: " + c + ", Extents: " + e; }
    }
}
