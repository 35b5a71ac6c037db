using UnityEngine;

/// <summary>
/// Wrapper of Dynamic Batching helper script.
/// </summary>
/// <remarks>
/// Main functions of helper script was slightly changed
/// </remarks>
public static class DynamicBatching
{
    public static void Batch(GameObject root, bool markAsStaticAfterBatch = false)
    {
        var batchingItem = new DynamicBatchingItem
        {
            root = root,
            maxVertices = 180
        };
        batchingItem.Batch(markAsStaticAfterBatch);
    }

    public static void BatchAndSave(GameObject root)
    {
    }
}
