// Part of the plain stand-in for the game engine: mesh filters and renderers (bounds and materials, no drawing).
namespace UnityEngine
{
    /// <summary>
    /// Renderers draw nothing here; they only keep materials and compute bounds. A renderer without
    /// a mesh filter or mesh gets a zero-size box at its transform's position.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        Material instance;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { shared = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = (Material[])value.Clone(); }
        }

        // This renderer's own copy of its first material, made on first use.
        public Material material
        {
            get
            {
                if (instance == null || sharedMaterial != instance)
                {
                    Material source = sharedMaterial;
                    instance = source == null ? new Material() : new Material(source) { name = source.name + " (Instance)" };
                    if (shared.Length > 0)
                    {
                        shared[0] = instance;
                    }
                    else
                    {
                        shared = new[] { instance };
                    }
                }
                return instance;
            }
            set
            {
                instance = value;
                sharedMaterial = value;
            }
        }

        public Bounds bounds { get { return WorldBounds(this); } }

        // World axis-aligned box around the corners of the local mesh bounds.
        internal static Bounds WorldBounds(Component c)
        {
            MeshFilter filter = c.GetComponent<MeshFilter>();
            if (filter == null || filter.sharedMesh == null)
            {
                return new Bounds(c.transform.position, Vector3.zero);
            }
            Matrix4x4 m = c.transform.localToWorldMatrix;
            Bounds local = filter.sharedMesh.bounds;
            var world = new Bounds(m.MultiplyPoint3x4(local.center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1);
                world.Encapsulate(m.MultiplyPoint3x4(local.center + Vector3.Scale(local.extents, corner)));
            }
            return world;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }
}
