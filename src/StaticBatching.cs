/*
 * Merges static meshes under a root into combined meshes, grouped by material and, optionally, by
 * grid cell on the XZ plane. It takes only renderers that have one material, a MeshFilter and more
 * than minVertexCount vertices, and that have no StaticBatchingIgnore on themselves or an
 * ancestor. Each group is split into chunks under 65535 vertices, and each chunk becomes one new
 * mesh. In play mode each new mesh gets its own GameObject under a per-material holder in the
 * storage root, and the source renderer and filter are destroyed. root and storeRoot must be set
 * before Batch(), which returns every new mesh.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marker component: a renderer with this on itself or on any ancestor is left out.
/// </summary>
public class StaticBatchingIgnore : MonoBehaviour
{

}

public static class StaticBatching
{
    public static void Batch(GameObject objectsRoot)
    {
        // Stores the combined objects under the source root itself.
        Batch(objectsRoot, objectsRoot.transform);
    }

    public static void Batch(GameObject objectsRoot, Transform storageObjectsRoot)
    {
        // A zero threshold and no grid put every eligible mesh of a material into one group.
        new StaticBatchingItem()
        {
            minVertexCount = 0,
            withGrid = false,
        }.Batch(objectsRoot, storageObjectsRoot);
    }

    public static void BatchAndSave(GameObject root)
    {
    }
}

[System.Serializable]
public class StaticBatchingItem
{
    public GameObject root;
    public Transform storeRoot;
    public bool showGizmos;
    public Vector3 offset = Vector3.zero;
    public int minVertexCount = 180;
    /// <summary>
    /// Holds one entry per material. Batch() sets it to null at the end, so an instance can batch
    /// only once.
    /// </summary>
    private Dictionary<Material, BatchItem> batchItems = new Dictionary<Material, BatchItem>();

    public bool withGrid = true;
    public int sizeX = 200;
    public int sizeY = 200;
    public int stepX = 40;
    public int stepY = 40;
    public int height = 100;

    public void Batch(GameObject batchObjectsRoot, Transform storeRoot)
    {
        this.root = batchObjectsRoot;
        Batch(storeRoot);
    }

    public void Batch(Transform storeRoot)
    {
        this.storeRoot = storeRoot;
        Batch();
    }

    public List<Mesh> Batch()
    {
        MeshRenderer[] renderers = root.GetComponentsInChildren<MeshRenderer>(true);
        foreach (MeshRenderer r in renderers)
        {
            if (r.sharedMaterials.Length == 1)
            {
                Material key = r.sharedMaterial;
                Vector3 center = r.bounds.center;
                // Snaps the bounds center to the nearest grid step, with world z mapped to y: x 65
                // on a step of 40 gives round(1.625) = 2, which is 80.
                Vector2 coords = withGrid ? new Vector2(Mathf.RoundToInt(center.x / stepX)*stepX, Mathf.RoundToInt(center.z / stepY) * stepY) : Vector2.zero;

                MeshFilter filter = r.GetComponent<MeshFilter>();
                if (filter != null)
                {
                    StaticBatchingIgnore batchIgnore = FindInParents<StaticBatchingIgnore>(filter.gameObject);
                    if (batchIgnore != null) continue;

                    if (filter.sharedMesh.vertexCount > minVertexCount)
                    {
                        if (batchItems.ContainsKey(key))
                            batchItems[key].Add(coords, r.transform, filter.sharedMesh);
                        else
                            batchItems.Add(key, new BatchItem(key.name, storeRoot, coords, r.transform, filter.sharedMesh));

                        // Outside play mode the sources are kept. In play mode only the renderer
                        // and filter are removed, and the GameObject stays.
                        if (Application.isPlaying)
                        {
                            GameObject.Destroy(r);
                            GameObject.Destroy(filter);
                        }
                    }
                }
            }
        }

        List<Mesh> retMeshList = new List<Mesh>();

        foreach (KeyValuePair<Material, BatchItem> item in batchItems)
        {
            retMeshList.AddRange(item.Value.Batch(item.Key));
        }

        batchItems.Clear();
        batchItems = null;

        return retMeshList;
    }

    public class BatchItem
    {
        private Transform baseRoot;
        public GameObject root;
        public Dictionary<string, CombineItem> items = new Dictionary<string, CombineItem>();
        
        /// <summary>
        /// The holder GameObject exists only in play mode. In edit mode root stays null and the
        /// chunks produce meshes only.
        /// </summary>
        public BatchItem(string key, Transform baseRoot, Vector2 coords, Transform meshRoot, Mesh mesh)
        {
            this.baseRoot = baseRoot;

            if (Application.isPlaying)
            {
                root = new GameObject("StaticBatchingBy_" + key);
                root.transform.parent = baseRoot;
                root.transform.localRotation = Quaternion.identity;
                root.transform.localPosition = Vector3.zero;
                root.transform.localScale = Vector3.one;
            }

            items = new Dictionary<string, CombineItem>();

            Add(coords, meshRoot, mesh);
        }

        public void Add(Vector2 coords, Transform meshRoot, Mesh mesh)
        {
            int x = (int)coords.x;
            int y = (int)coords.y;
            // Cells are keyed by their integer coordinates, so (80, -40) gives x80_y-40.
            string key = "x"+ x + "_y" + y;
            if (items.ContainsKey(key))
            {
                items[key].Add(meshRoot, mesh);
            }
            else
            {
                items.Add(key, new CombineItem(meshRoot, mesh));
            }
        }

        public List<Mesh> Batch(Material key)
        {
            List<Mesh> retMeshList = new List<Mesh>();

            foreach (KeyValuePair<string, CombineItem> item in items)
            {
                retMeshList.AddRange(item.Value.Batch(root ? root.transform : null, key, item.Key));
            }
            if (Application.isPlaying)
            {
                root.SetLayers(baseRoot.gameObject.layer);
            }
            items.Clear();
            items = null;

            return retMeshList;
        }

        public class CombineItem
        {
            public int vertexCount;
            /// <summary>
            /// Chunks of CombineInstances: the last chunk is the one being filled, and vertexCount
            /// tracks its total.
            /// </summary>
            public List<List<CombineInstance>> items = new List<List<CombineInstance>>() { new List<CombineInstance>() };

            public CombineItem(Transform root, Mesh mesh)
            {
                vertexCount = 0;
                Add(root, mesh);
            }

            public void Add(Transform root, Mesh mesh)
            {
                CombineInstance instance = new CombineInstance();
                instance.mesh = mesh;
                // The source's localToWorldMatrix bakes its world placement into the combined
                // vertices.
                instance.transform = root.localToWorldMatrix;

                int vertexCount = mesh.vertexCount + this.vertexCount;
                // Starts a new chunk when the total would reach 65535, the limit of 16-bit mesh
                // indices. For example, 60000 plus 6000 is 66000, so the 6000-vertex mesh opens a
                // new chunk and the count becomes 6000.
                if (vertexCount >= 65535)
                {
                    items.Add(new List<CombineInstance>() { instance });
                    vertexCount = mesh.vertexCount;
                }
                else
                {
                    items[items.Count - 1].Add(instance);
                }
                this.vertexCount = vertexCount;
            }

            /// <summary>
            /// Builds one mesh per chunk, named by cell key and chunk index. The chunk list is set
            /// to null afterwards, so this runs once.
            /// </summary>
            public List<Mesh> Batch(Transform root, Material key, string itemKey)
            {
                int idx = 0;

                List<Mesh> retMeshList = new List<Mesh>();

                foreach (List<CombineInstance> i in items)
                {
                    MeshFilter meshFilter = null;
                    if (Application.isPlaying)
                    {
                        GameObject go = new GameObject("BatchingItem_" + itemKey + "_" + idx);
                        go.transform.parent = root;
                        go.transform.localScale = Vector3.one;
                        meshFilter = go.AddComponent<MeshFilter>();

                        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
                        renderer.sharedMaterial = key;
                    }

                    var mesh = new Mesh();
                    mesh.CombineMeshes(i.ToArray());
                    mesh.RecalculateBounds();
                    // Normals are recomputed from the combined triangles, replacing those carried
                    // over from the sources.
                    mesh.RecalculateNormals();

                    if (Application.isPlaying)
                    {
                        meshFilter.sharedMesh = mesh;
                    }

                    retMeshList.Add(mesh);

                    idx++;
                }

                items.Clear();
                items = null;

                return retMeshList;
            }
        }
    }
    /// <summary>
    /// Checks the object itself, then walks up the parent chain and returns the nearest match, or
    /// null when there is none or go is null.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        var comp = go.GetComponent<T>();

        if (comp == null)
        {
            Transform t = go.transform.parent;
            while (t != null && comp == null)
            {
                comp = t.gameObject.GetComponent<T>();
                t = t.parent;
            }
        }
        return comp;
    }

}
