/*
 * Extension helpers for reparenting with a reset local transform, setting layers across a
 * hierarchy, and clearing children. The GameObject overload of SetParentAndReset resets all three
 * local values and copies the parent's layer. The MonoBehaviour overload lets flags keep chosen
 * values.
 */
using UnityEngine;

public static class GameObjectExt
{
    public static void SetLayers(this GameObject parent, int layer)
    {
        Transform t = parent.transform;
        // The true argument includes inactive descendants, and the result also holds the parent's
        // own Transform, so the root gets the layer too.
        foreach (Transform transform in t.GetComponentsInChildren<Transform>(true))
        {
            transform.gameObject.SetLayer(layer);
        }
    }

    public static void SetLayer(this GameObject go, int layer)
    {
        go.layer = layer;
    }

    public static void RemoveChildren(this Transform transform)
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            // Destroy is deferred to frame end, so children stay attached while this loop runs.
            UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
        }
    }


    public static void SetParentAndReset(this GameObject go, GameObject parent)
    {
        if (parent != null)
        {
            Transform tran = go.transform;
            tran.SetParent(parent.transform);
            tran.localPosition = Vector3.zero;
            tran.localRotation = Quaternion.identity;
            tran.localScale = Vector3.one;
            go.layer = parent.layer;
        }
    }

    public static void SetParentAndReset(this MonoBehaviour mb, Transform parent, MonoBehaviourExt.ParentType parentType = MonoBehaviourExt.ParentType.Default)
    {
        mb.transform.parent = parent;

        // Each value resets unless its skip flag is set. For example, a type with only the
        // NoRotation bit keeps the local rotation but still zeroes position and resets scale.
        if (parentType == MonoBehaviourExt.ParentType.Default || (parentType & MonoBehaviourExt.ParentType.NoPosition) == 0)
            mb.transform.localPosition = Vector3.zero;

        if (parentType == MonoBehaviourExt.ParentType.Default || (parentType & MonoBehaviourExt.ParentType.NoRotation) == 0)
            mb.transform.localRotation = Quaternion.identity;

        if (parentType == MonoBehaviourExt.ParentType.Default || (parentType & MonoBehaviourExt.ParentType.NoScale) == 0)
            mb.transform.localScale = Vector3.one;
    }
}
