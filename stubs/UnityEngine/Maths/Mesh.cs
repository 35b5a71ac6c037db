// Part of the plain stand-in for the game engine: meshes (vertex streams in memory, no drawing).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct BoneWeight
    {
        public float weight0, weight1, weight2, weight3;
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class Mesh : Object
    {
        Vector3[] v, n;
        Vector2[] uv0, uv1;
        Color[] col;
        Vector4[] tan;
        BoneWeight[] bw;
        Matrix4x4[] bp;
        int[] tri;

        // Getters hand out copies; an unset stream is empty.
        static T[] Get<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }
        static T[] Set<T>(T[] a) { return a == null ? null : (T[])a.Clone(); }

        public Vector3[] vertices { get { return Get(v); } set { v = Set(value); } }
        public Vector3[] normals { get { return Get(n); } set { n = Set(value); } }
        public Vector2[] uv { get { return Get(uv0); } set { uv0 = Set(value); } }
        public Vector2[] uv2 { get { return Get(uv1); } set { uv1 = Set(value); } }
        public Vector4[] tangents { get { return Get(tan); } set { tan = Set(value); } }
        public BoneWeight[] boneWeights { get { return Get(bw); } set { bw = Set(value); } }
        public Matrix4x4[] bindposes { get { return Get(bp); } set { bp = Set(value); } }

        public Color32[] colors32
        {
            get { return col == null ? new Color32[0] : col.Select(c => (Color32)c).ToArray(); }
            set { col = value == null ? null : value.Select(c => (Color)c).ToArray(); }
        }

        // Setting the triangles recalculates the bounds, as the engine does.
        public int[] triangles
        {
            get { return Get(tri); }
            set
            {
                tri = Set(value);
                RecalculateBounds();
            }
        }

        public int vertexCount { get { return v == null ? 0 : v.Length; } }
        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            if (vertexCount == 0)
            {
                bounds = new Bounds();
                return;
            }
            var b = new Bounds(v[0], Vector3.zero);
            foreach (Vector3 p in v) b.Encapsulate(p);
            bounds = b;
        }

        // Each vertex gets the sum of its faces' normals weighted by their area, normalized.
        public void RecalculateNormals()
        {
            var sum = new Vector3[vertexCount];
            for (int i = 0; tri != null && i + 2 < tri.Length; i += 3)
            {
                Vector3 a = v[tri[i]], f = Vector3.Cross(v[tri[i + 1]] - a, v[tri[i + 2]] - a);
                for (int k = 0; k < 3; k++) sum[tri[i + k]] += f;
            }
            n = sum.Select(s => s.normalized).ToArray();
        }

        // Nothing to upload: the data stays in memory and readable.
        public void UploadMeshData(bool markNoLogerReadable)
        {
        }

        // Merges every part into this mesh: positions and normals through each part's matrix, triangles offset.
        public void CombineMeshes(CombineInstance[] combine)
        {
            var t = new List<int>();
            int offset = 0;
            foreach (CombineInstance c in combine)
            {
                t.AddRange(c.mesh.triangles.Select(i => i + offset));
                offset += c.mesh.vertexCount;
            }
            v = combine.SelectMany(c => c.mesh.vertices.Select(c.transform.MultiplyPoint3x4)).ToArray();
            n = Join(combine, m => m.n, (c, x) => c.transform.MultiplyVector(x).normalized);
            uv0 = Join(combine, m => m.uv0, (c, x) => x);
            uv1 = Join(combine, m => m.uv1, (c, x) => x);
            col = Join(combine, m => m.col, (c, x) => x);
            triangles = t.ToArray();
        }

        // The parts' stream joined, or null unless every part has it.
        static T[] Join<T>(CombineInstance[] combine, Func<Mesh, T[]> stream, Func<CombineInstance, T, T> map)
        {
            if (combine.Any(c => stream(c.mesh) == null || stream(c.mesh).Length != c.mesh.vertexCount)) return null;
            return combine.SelectMany(c => stream(c.mesh).Select(x => map(c, x))).ToArray();
        }
    }
}
