/*
 * Cuts meshes under root into child meshes small enough for dynamic batching, with each object's
 * local scale baked into the vertex positions. Batch walks every MeshFilter under root, inactive
 * ones included. It hands each mesh with more than maxVertices vertices or a non-unit local scale,
 * and a renderer with exactly one material, to Split, then destroys the original filter and
 * renderer so only the new children draw it. Split packs the triangle list, in order, into
 * successive chunks with compact vertex indices and copies only the vertex channels the source
 * mesh has.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dynamic batching helper script.
/// </summary>
/// <remarks>
/// Main functions of helper script was slightly changed
/// </remarks>
[System.Serializable]
public class DynamicBatchingItem
{
	/// <summary>
	/// Object whose hierarchy Batch scans; when it is null, Batch returns null instead of a list.
	/// </summary>
	public GameObject root;
	/// <summary>
	/// Upper bound on vertices per generated mesh; Split ends a chunk once fewer than three new
	/// vertex slots remain.
	/// </summary>
	public int maxVertices = 180;
	/// <summary>
	/// One bit per vertex channel, set in Split when the source mesh has data for that channel.
	/// </summary>
	private enum AttributeMask
	{
		Positions = 1 << 0,
		Colors = 1 << 1,
		UVs = 1 << 2,
		UV2s = 1 << 3,
		Normals = 1 << 4,
		Tangents = 1 << 5,
		BoneWeights = 1 << 6,
		Bindposes = 1 << 7,
	}

    public List<GameObject> Batch(bool markAsStaticAfterBatch = false)
	{
		if (root == null)
		{
			return null;
		}

		var meshFilters = root.GetComponentsInChildren<MeshFilter>(true);
        var returnItems = new List<GameObject>();

		foreach (var filter in meshFilters)
		{
			var mesh = filter.sharedMesh;

			if (mesh == null)
			{
				continue;
			}

			var meshRenderer = filter.GetComponent<MeshRenderer>();

            // If more than maxVertices or non-default scale, subdivide
            if (mesh.vertexCount > maxVertices || filter.transform.localScale != Vector3.one)
			{
				// Meshes with several materials are left untouched, since each chunk is given a
				// single material.
				if (meshRenderer.sharedMaterials.Length == 1)
				{
                    returnItems.AddRange(Split(filter.gameObject, mesh, meshRenderer.sharedMaterial, markAsStaticAfterBatch));
					// Runs after Split has read the mesh and material, leaving the generated
					// children as the only renderers.
					Object.DestroyImmediate(filter);
					Object.DestroyImmediate(meshRenderer);
				}
            }
        }

		return returnItems;
	}

	private List<GameObject> Split(GameObject root, Mesh mesh, Material material, bool markAsStaticAfterBatch)
	{
		AttributeMask mask = 0;

		// The mask is computed once, so every chunk of this mesh gets the same set of channels.
		if (mesh.vertices.Length > 0)  mask |= AttributeMask.Positions;
		if (mesh.colors32.Length > 0)  mask |= AttributeMask.Colors;
		if (mesh.uv.Length > 0)        mask |= AttributeMask.UVs;
		if (mesh.uv2.Length > 0)       mask |= AttributeMask.UV2s;
		if (mesh.normals.Length > 0)   mask |= AttributeMask.Normals;
		if (mesh.tangents.Length > 0)  mask |= AttributeMask.Tangents;
		if (mesh.boneWeights.Length > 0) mask |= AttributeMask.BoneWeights;
		if (mesh.bindposes.Length > 0) mask |= AttributeMask.Bindposes;

		bool allProcessed = false;
		int indicesStart = 0;

		// Reset the root's scale -- it is baked into the new vertices
		var scale = root.transform.localScale;
		// Scale is read first and then reset to one, so the children under this transform are not
		// scaled a second time.
		root.transform.localScale = Vector3.one;
		var items = new List<GameObject>();

		// Split operations
		for (int i = 0; !allProcessed; ++i)
		{
			// Create new sub-mesh go
			var go = new GameObject("DynamicBatching" + i);
			// An identity local transform places each chunk where the original mesh was drawn.
			go.transform.parent = root.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;

            if (markAsStaticAfterBatch)
            {
                go.isStatic = true;
            }

            var filter = go.AddComponent<MeshFilter>();
			var renderer = go.AddComponent<MeshRenderer>();
			var m = new Mesh();

			// Map of old vertex indices to new ones
			var map = new Dictionary<int, int>();
            var indices = new List<int>();

            int index = 0;

			// Add a new rendering triangle
			while (!allProcessed)
			{
                // Don't exceed maxVertices per-mesh
                if (index > maxVertices - 3)
                {
                    // With maxVertices 180, a chunk breaks once index exceeds 177; a triangle
                    // added at index 177 brings at most three new vertices, reaching 180.
                    break;
                }

                // Always add 3 vertices
                for (int j = 0; j < 3; ++j)
                {
                    // Triangles are taken in source order, three indices at a time from
                    // indicesStart, which carries over from one chunk to the next.
                    int ind = mesh.triangles[indicesStart + j];

                    int newInd;
                    if (!map.TryGetValue(ind, out newInd))
                    {
                        // New indices are assigned in first-seen order, so a vertex shared within
                        // one chunk is stored once, but is copied again into any later chunk that
                        // uses it.
                        newInd = index++;
                        map.Add(ind, newInd);
                    }

                    indices.Add(newInd);
                }

                indicesStart += 3;

				// Ends the inner loop once the last index is consumed, and the outer loop finishes
				// after this chunk.
				if (indicesStart == mesh.triangles.Length)
				{
					allProcessed = true;
				}
			}

			// Create a new vertex buffer
			var verts = (mask & AttributeMask.Positions) == 0 ? null : new Vector3[index];
			// Each buffer has exactly index entries, one per distinct source vertex in this chunk;
			// absent channels stay null.
			var cols = (mask & AttributeMask.Colors) == 0 ? null : new Color32[index];
			var uv0 = (mask & AttributeMask.UVs) == 0 ? null : new Vector2[index];
			var uv1 = (mask & AttributeMask.UV2s) == 0 ? null : new Vector2[index];
			var normals = (mask & AttributeMask.Normals) == 0 ? null : new Vector3[index];
			var tans = (mask & AttributeMask.Tangents) == 0 ? null : new Vector4[index];
			var boneWeights = (mask & AttributeMask.BoneWeights) == 0 ? null : new BoneWeight[index];
			var bindPoses = (mask & AttributeMask.Bindposes) == 0 ? null : new Matrix4x4[index];
           
			// Assign values to vertices
            foreach(var kvp in map)
            {
                if ((mask & AttributeMask.Positions) != 0) 
				{
					var val = mesh.vertices[kvp.Key];
					// Scale is applied per axis, e.g. (1, 2, 0) with scale (2, 2, 2) becomes (2,
					// 4, 0).
					verts[kvp.Value] = new Vector3(val.x * scale.x, val.y * scale.y, val.z * scale.z);
				}
				if ((mask & AttributeMask.Colors) != 0) cols[kvp.Value] = mesh.colors32[kvp.Key];
				if ((mask & AttributeMask.UVs) != 0) uv0[kvp.Value] = mesh.uv[kvp.Key];
                if ((mask & AttributeMask.UV2s) != 0) uv1[kvp.Value] = mesh.uv2[kvp.Key];
                if ((mask & AttributeMask.Normals) != 0) normals[kvp.Value] = mesh.normals[kvp.Key];
                if ((mask & AttributeMask.Tangents) != 0) tans[kvp.Value] = mesh.tangents[kvp.Key];
                if ((mask & AttributeMask.BoneWeights) != 0) boneWeights[kvp.Value] = mesh.boneWeights[kvp.Key];
                if ((mask & AttributeMask.Bindposes) != 0) bindPoses[kvp.Value] = mesh.bindposes[kvp.Key];
            }

			// Assign vertices to the mesh
			if ((mask & AttributeMask.Positions) != 0) m.vertices = verts;
			if ((mask & AttributeMask.Colors) != 0) m.colors32 = cols;
			if ((mask & AttributeMask.UVs) != 0) m.uv = uv0;
			if ((mask & AttributeMask.UV2s) != 0) m.uv2 = uv1;
			if ((mask & AttributeMask.Normals) != 0) m.normals = normals;
			if ((mask & AttributeMask.Tangents) != 0) m.tangents = tans;
			if ((mask & AttributeMask.BoneWeights) != 0) m.boneWeights = boneWeights;
			if ((mask & AttributeMask.Bindposes) != 0) m.bindposes = bindPoses;

			m.triangles = indices.ToArray();
			m.RecalculateBounds();
			// Passing true frees the CPU-side copy, so the new mesh can no longer be read from
			// script.
			m.UploadMeshData(true);

			filter.sharedMesh = m;
			renderer.sharedMaterial = material;

            items.Add(go);
		}

        return items;
	}
}
