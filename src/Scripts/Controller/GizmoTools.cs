/*
 * Draws a gizmo circle of numSegments chords around pos, perpendicular to normal, with a ray along
 * normal from each vertex.
 */
using UnityEngine;

public static class GizmoTools
{
    public static void DrawGizmosCircle(Vector3 pos, Vector3 normal, float radius, int numSegments)
    {
        // e.g. 8 segments gives 45 degrees per chord.
        float angle = 360f / numSegments;

        for (int i = 0; i < numSegments; i++)
        {
            Vector3 centerPos = pos;

            // Start direction is normal crossed with world right; a normal parallel to
            // Vector3.right makes it zero and collapses the circle to pos.
            Vector3 aimVector = Vector3.Cross(normal, Vector3.right).normalized;
            Vector3 rotatedVector = Quaternion.AngleAxis(angle * i, normal) * aimVector;
            Vector3 nextRotatedVector = Quaternion.AngleAxis(angle * (i + 1), normal) * aimVector;

            Vector3 pos1 = centerPos + (rotatedVector * radius);
            Vector3 pos2 = centerPos + (nextRotatedVector * radius);

            Gizmos.DrawRay(pos1, normal);
            Gizmos.DrawLine(pos1, pos2);
        }
    }
}
