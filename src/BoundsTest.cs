/*
 * In the editor, draws a radius-1 gizmo sphere at the reported collision point whenever the two
 * assigned colliders intersect.
 */
using ME;
using UnityEngine;
using Bounds = ME.MEMath.Bounds;

public class BoundsTest : MonoBehaviour
{
    public MECollider col1;
    public MECollider col2;

    public void OnDrawGizmos()
    {
        MEMath.Bounds.HitInfo hit;
        if (col1.Intersects(col2, out hit))
        {
            Gizmos.DrawSphere(hit.collisionPoint, 1);
        }
    }
}
