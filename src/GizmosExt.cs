/*
 * Draws a solid or wireframe gizmo cube rotated about its center by swapping the gizmo matrix for
 * the duration of the call.
 */
using UnityEngine;

public static class GizmosExt
{
    public static void DrawCube(Vector3 position, Vector3 size, Quaternion rotation, bool wired = false)
    {
        var oldMatrix = Gizmos.matrix;

        var cubeInfo = Matrix4x4.TRS(position, rotation, Vector3.one);
        Gizmos.matrix = cubeInfo;
        if (!wired)
        {
            Gizmos.DrawCube(Vector3.zero, size);
        }
        else
        {
            Gizmos.DrawWireCube(Vector3.zero, size);
        }
        // Restoring the matrix keeps later gizmo calls unaffected.
        Gizmos.matrix = oldMatrix;

    }


}
