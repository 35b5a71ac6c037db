/*
 * Static math helpers: two-decimal rounding, ratio and percentage helpers, circular placement,
 * grid snapping, quad-grid triangle indices, and an oriented box struct. The box tests points and
 * boxes for containment by moving them into its local frame and exposes corner and face points.
 * Through IsBack it detects another box crossing a plane at its front between two poses; every
 * IsBack overload funnels into one version, which calls CheckBack for one front corner and, if
 * that misses, for the other.
 */
using System.Linq;
using UnityEngine;

public static class MathX
{
    /// <summary>
    /// Scales by 100, rounds and scales back, so 1.236 becomes 124 and then 1.24. Mathf.Round sends
    /// halves to the even integer, so 0.125 gives 12.5, then 12, then 0.12.
    /// </summary>
    public static float RoundBy2(float value)
    {
        return Mathf.Round(value * 100) / 100f;
    }

    public static Vector2 RoundBy2(Vector2 v)
    {
        return new Vector2(RoundBy2(v.x), RoundBy2(v.y));
    }

    public static Vector3 RoundBy2(Vector3 v)
    {
        return new Vector3(RoundBy2(v.x), RoundBy2(v.y), RoundBy2(v.z));
    }

    public static Vector4 RoundBy2(Vector4 v)
    {
        return new Vector4(RoundBy2(v.x), RoundBy2(v.y), RoundBy2(v.z), RoundBy2(v.w));
    }

    public static Quaternion RoundBy2(Quaternion v)
    {
        return new Quaternion(RoundBy2(v.x), RoundBy2(v.y), RoundBy2(v.z), RoundBy2(v.w));
    }

    /// <summary>
    /// Процент от a к b
    /// </summary>
    /// <param name="current"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static float GetPerc(int current, int max)
    {
        return GetPerc((float)current, (float)max);
    }

    /// <summary>
    /// Returns a fraction rather than a value scaled to 100: 3 of 4 gives 0.75, and a zero max
    /// gives 0.
    /// </summary>
    public static float GetPerc(float current, float max)
    {
        if (max == 0) return 0;
        return current / max;
    }

    public static float GetPercentFrom(float percent, float value)
    {
        return value * percent;
    }

    /// <summary>
    /// Floors the product, so 0.5 of 7 gives 3.
    /// </summary>
    public static int GetPercentFrom(float percent, int value)
    {
        return Mathf.FloorToInt(value * percent);
    }

    public static int GetPercentFrom(int percent, int value)
    {
        return GetPercentFrom(percent / 100f, value);
    }

    /// <summary>
    /// Возвращает позици юобъекта на круге. iteration - номер объекта; сount - кол-во объектов.angle - угол круга; radius - радиус круга:  startAngle - начальный угол + влево, - вправо
    /// </summary>
    /// <param name="count"></param>
    /// <param name="angle"></param>
    /// <returns></returns>
    public static Vector2 ArrangeByCircle(int iteration, int count, float angle, float radius, float startAngle = 0)
    {
        // Inputs are in degrees. Sin drives x and cos drives y, so an angle of zero points along
        // +y. With iteration 1, count 4, angle 360 and radius 2, the step is 90 degrees, which
        // gives (2, 0).
        angle = angle * Mathf.Deg2Rad;
        startAngle = startAngle * Mathf.Deg2Rad;

        Vector2 ret = Vector2.zero;

        ret.x = Mathf.Sin(angle / count * iteration + startAngle) * radius;
        ret.y = Mathf.Cos(angle / count * iteration + startAngle) * radius;

        return ret;
    }

    /// <summary>
    /// Filter value by grid
    /// </summary>
    /// <param name="value"></param>
    /// <param name="grid"></param>
    /// <returns></returns>
    public static Vector2 ByGrid(Vector2 value, Vector2 grid)
    {
        // Rounds each axis up to the next multiple of its grid step: 45 on a step of 20 gives
        // ceil(2.25) times 20, which is 60, while -45 gives -40.
        return new Vector2(Mathf.Ceil(value.x / grid.x)  * grid.x, Mathf.Ceil(value.y / grid.y) * grid.y);
    }

    public static void GenerateTriangles(int width, int height, out int[] triangles)
    {
        triangles = new int[(width - 1) * (height - 1) * 6];


        int i = -1;
        for (int y = 0; y < height - 1; y++)
        {
            for (int x = 0; x < width - 1; x++)
            {
                // Each cell uses its own four vertices starting at rp, and rows are spaced width*4
                // apart. For width 3, cell (1,1) gives rp 16 and the triangles (16,17,18) and
                // (17,19,18).
                int rp = (y * (width * 4)) + (x * 4);

                triangles[++i] = rp;
                triangles[++i] = rp + 1;
                triangles[++i] = rp + 2;

                triangles[++i] = rp + 1;
                triangles[++i] = rp + 3;
                triangles[++i] = rp + 2;
            }
        }
    }

    /// <summary>
    /// Oriented box. Extents is half of size and is computed only in the constructors, so assigning
    /// size later leaves extents unchanged. Because this is a struct, calling Rotate on a copy does
    /// not change the original.
    /// </summary>
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        private Quaternion _rotation;
        private Vector3 _eulerAngles;

        private Vector3 _extents;

        public Bounds(Vector3 center, Vector3 size, Quaternion rotation)
        {
            this.center = center;
            this.size = size;
            this._rotation = rotation;
            this._eulerAngles = rotation.eulerAngles;

            _extents = this.size/2;
        }

        public Bounds(Vector3 center, Vector3 size, Vector3 eulerAngles)
        {
            this.center = center;
            this.size = size;
            this._rotation = Quaternion.Euler(eulerAngles);
            this._eulerAngles = eulerAngles;

            _extents = this.size/2;
        }

        public Quaternion rotation
        {
            get { return _rotation; }
            private set { _rotation = value; }
        }

        public Vector3 eulerAngles
        {
            get { return _eulerAngles; }
            private set { _eulerAngles = value; }
        }

        public Vector3 extents
        {
            get { return _extents; }
            private set { _extents = value; }
        }

        public void Rotate(Quaternion newRotation)
        {
            // Multiplies on the right, which applies the new rotation in the box's local frame,
            // then refreshes the cached euler angles.
            rotation *= newRotation;
            eulerAngles = rotation.eulerAngles;
        }

        public void Rotate(Vector3 eulerAngles)
        {
            this.eulerAngles = this.eulerAngles + eulerAngles;
            rotation = Quaternion.Euler(this.eulerAngles);
        }

        public bool Contains(Vector3 point)
        {
            // Moves the point into the box's local frame with the inverse rotation, then checks
            // each axis against plus or minus extents; points on the faces count as inside.
            var q = Quaternion.Inverse(rotation);
            Vector3 local = q * (point - center);
            return local.x <= extents.x && local.y <= extents.y && local.z <= extents.z &&
                local.x >= -extents.x && local.y >= -extents.y && local.z >= -extents.z;
        }

        /// <summary>
        /// Tests overlap by sampling: true if any of this box's 12 points lies in the other box, or
        /// any of the other's points lies in this one. Overlaps in which no sampled point lies
        /// inside the other box, such as two thin boxes crossing at right angles, give false.
        /// </summary>
        public bool Contains(MathX.Bounds bounds)
        {
            Vector3[] points = GetPoints();
            if (points.Any(bounds.Contains)) return true;
            points = bounds.GetPoints();
            return points.Any(Contains);
        }

        public bool Contains(MathX.Bounds bounds, MathX.Bounds prevBounds)
        {
            return Contains(bounds);
        }

        public Vector3[] GetPoints()
        {
            // Indices 0 to 7 are the corners, with 0 at (-x,-y,-z) and 4 at (+x,+y,+z). Indices 8
            // to 11 are the midpoints of the four vertical edges, at local y 0.
            Vector3[] ret = new Vector3[12];
            ret[0] = -extents;
            ret[1] = new Vector3(extents.x, -extents.y, extents.z);
            ret[2] = new Vector3(-extents.x, -extents.y, extents.z);
            ret[3] = new Vector3(extents.x, -extents.y, -extents.z);
            ret[4] = extents;
            ret[5] = new Vector3(-extents.x, extents.y, -extents.z);
            ret[6] = new Vector3(-extents.x, extents.y, extents.z);
            ret[7] = new Vector3(extents.x, extents.y, -extents.z);

            ret[8] = new Vector3(extents.x, 0, extents.z);
            ret[9] = new Vector3(-extents.x, 0, -extents.z);
            ret[10] = new Vector3(-extents.x, 0, extents.z);
            ret[11] = new Vector3(extents.x, 0, -extents.z);

            for (int i = 0; i < 12; i++)
            {
                ret[i] = center + rotation * ret[i];
            }

            return ret;
        }

        public Vector3 GetForwardPoint(Vector3 side)
        {
            // Center of the local +z face, shifted by side in the box's local frame;
            // GetForwardPointRight passes +extents.x.
            var l = new Vector3(0, 0, extents.z) + side;
            return center + rotation * l;
        }

        public Vector3 GetForwardPointRight()
        {
            return GetForwardPoint(new Vector3(extents.x, 0, 0));
        }

        public Vector3 GetForwardPointLeft()
        {
            return GetForwardPoint(new Vector3(-extents.x, 0, 0));
        }

        public Vector3 GetBackPoint(Vector3 side)
        {
            // The side is subtracted, so GetBackPointRight, which passes -extents.x, lands at
            // local (+extents.x, 0, -extents.z), on the same side as GetForwardPointRight.
            var l = new Vector3(0, 0, -extents.z) - side;
            return center + rotation * l;
        }

        public Vector3 GetBackPointRight()
        {
            return GetBackPoint(new Vector3(-extents.x, 0, 0));
        }

        public Vector3 GetBackPointLeft()
        {
            return GetBackPoint(new Vector3(extents.x, 0, 0));
        }

        public bool IsBack(MathX.Bounds current, MathX.Bounds before, bool debug = false)
        {
            Vector3 dummy;
            bool dummy2;
            return IsBack(current, before, out dummy2, out dummy, debug);
        }

        public bool IsBack(MathX.Bounds current, MathX.Bounds before, out Vector3 collisionPoint, bool debug = false)
        {
            bool fromRight;
            return IsBack(current, before, out fromRight, out collisionPoint, debug);
        }

        public bool IsBack(MathX.Bounds current, MathX.Bounds before, out bool fromRight, bool debug = false)
        {
            Vector3 dummy;
            return IsBack(current, before, out fromRight, out dummy, debug);
        }

        public bool IsBack(MathX.Bounds current, MathX.Bounds before, out bool fromRight, out Vector3 collisionPoint, bool debug = false)
        {
            fromRight = true;
            // The other box's motion along z decides which front corner is tested first: fromRight
            // is cleared when the center z drops from before to current.
            if (before.center.z > current.center.z)
            {
                fromRight = false;
            }

            // The plane's normal is world +x, not the box's rotated axis, so the plane is x equal
            // to the x of this box's front-center point.
            Plane p = new Plane(new Vector3(1, 0, 0), GetForwardPoint(Vector3.zero));

            if (debug)
            {
                Gizmos.color = Color.green;
                var r = GetForwardPointRight();
                var l = GetForwardPointLeft();
                var c = GetForwardPoint(Vector3.zero);
                Gizmos.DrawCube(c, Vector3.one);
                Gizmos.DrawCube(r, Vector3.one);
                Gizmos.DrawCube(l, Vector3.one);
            }

            // The opposite corner is tried only if the first misses, and collisionPoint comes from
            // the last CheckBack that ran.
            return CheckBack(fromRight, p, current, before, out collisionPoint, debug) || CheckBack(!fromRight, p, current, before, out collisionPoint, debug);
        }

        private bool CheckBack(bool fromRight, Plane plane, MathX.Bounds current, MathX.Bounds before, out Vector3 collisionPoint, bool debug = false)
        {
            // With fromRight set, the moving box's front-left corner is tracked at both poses;
            // otherwise its front-right corner is tracked.
            Vector3 prev = (fromRight ? before.GetForwardPointLeft() : before.GetForwardPointRight());
            Vector3 curr = (fromRight ? current.GetForwardPointLeft() : current.GetForwardPointRight());

            Vector3 dir = curr - prev;

            Ray ray = new Ray(prev, dir);

            float lineLength = Vector3.Distance(prev, curr);

            if (debug)
            {
                Gizmos.color = fromRight ? Color.red : Color.blue;
                Gizmos.DrawLine(prev, curr);
            }

            collisionPoint = prev;
            float distance;
            // Plane.Raycast returns false when the ray is parallel to the plane or points away
            // from it; collisionPoint then stays at prev.
            bool raycast = plane.Raycast(ray, out distance);
            if (!raycast)
            {
                return false;
            }

            collisionPoint = ray.GetPoint(distance);

            // The hit must lie within the segment. With prev at x 0, curr at x 4 and the plane at
            // x 3, the distance is 3, so the result is true. With the plane at x 5 the distance is
            // 5, so the result is false, though collisionPoint is still set to that hit.
            if (distance <= lineLength)
            {
                if (debug)
                {
                    Gizmos.color = Color.yellow;
                    Gizmos.DrawSphere(collisionPoint, 1);
                }

                return true;
            }

            return false;
        }
    }
}
