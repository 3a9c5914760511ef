/*
 * Finds targets inside a view cone and draws that cone as a mesh cut off by obstacles. After
 * SetActiveRadar(true), a coroutine waits 0.2 s per pass, rebuilds visibleTargets and raises
 * onDetect with them. Each pass then ray-casts a fan of directions across viewAngle, bisects
 * wherever neighbouring rays disagree, and builds a triangle fan mesh from the points. A target
 * within fullViewRadius counts at any angle; others must lie within half of viewAngle of forward,
 * and every counted target needs a clear line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class DetectRadar : MonoBehaviour
{
    public float viewRadius;
    [Range(0, 360)]
    public float viewAngle;

    public float fullViewRadius;

    public LayerMask targetMask;
    public LayerMask obstacleMask;

    /// <summary>
    /// The list is cleared and refilled each scan, and this same instance is handed to onDetect
    /// listeners.
    /// </summary>
    public List<Transform> visibleTargets = new List<Transform>();

    public float meshResolution;
    public int edgeResolveIterations;
    public float edgeDstThreshold;
    public float maskCutawayDst;

    public MeshFilter viewMeshFilter;
    Mesh viewMesh;

    private bool needRecalc;
    private bool needReset;

    /// <summary>
    /// One wait object is reused on every pass instead of being allocated each loop.
    /// </summary>
    private WaitForSeconds findTargetsDelay = new WaitForSeconds(0.2f);

    private bool isActive;

    private Action<List<Transform>> detectHandler;

    public event Action<List<Transform>> onDetect
    {
        add { detectHandler += value; }
        remove { detectHandler -= value; }
    }

    void Start()
    {
        viewMesh = new Mesh();
        viewMeshFilter.mesh = viewMesh;
    }
    

    void OnDisable()
    {
        // The scan loop checks this flag after each wait, so re-enabling the component needs
        // SetActiveRadar(true) to scan again.
        isActive = false;
    }

    public void SetActiveRadar(bool state)
    {
        isActive = state;
        // Stopping first keeps repeated calls from stacking several scan loops.
        StopAllCoroutines();
        if (state) StartCoroutine(FindTargetsWithDelay());
    }

    IEnumerator FindTargetsWithDelay()
    {
        while (isActive)
        {
            // The wait comes first, so the first scan happens 0.2 s after activation.
            yield return findTargetsDelay;
            FindVisibleTargets();
            DrawFieldOfView();
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, viewRadius);
        Gizmos.DrawRay(transform.position, DirFromAngle(-viewAngle / 2, false) * viewRadius);
        Gizmos.DrawRay(transform.position, DirFromAngle(viewAngle / 2, false) * viewRadius);
    }

    void FindVisibleTargets()
    {
        visibleTargets.Clear();
        // The overlap test uses colliders, but distance and angle use each target's transform
        // position.
        foreach (Collider target in Physics.OverlapSphere(transform.position, viewRadius, targetMask))
        {
            Vector3 toTarget = target.transform.position - transform.position;
            float dst = toTarget.magnitude;
            // For example, with viewAngle 90, a target 30° off forward passes and one 50° off
            // fails unless it is within fullViewRadius.
            bool inAngle = dst <= fullViewRadius || Vector3.Angle(transform.forward, toTarget) < viewAngle / 2;
            // The ray length is capped at the target's distance, so obstacles behind the target do
            // not hide it.
            if (inAngle && !Physics.Raycast(transform.position, toTarget, dst, obstacleMask))
                visibleTargets.Add(target.transform);
        }
        detectHandler?.Invoke(visibleTargets);
    }

    void DrawFieldOfView() {
        // For example, viewAngle 90 with meshResolution 0.5 gives 45 steps of 2°, and the loop
        // casts 46 rays including both ends.
        int stepCount = Mathf.RoundToInt(viewAngle * meshResolution);
        float stepAngleSize = viewAngle / stepCount;
        List<Vector3> viewPoints = new List<Vector3>();
        ViewCastInfo oldViewCast = new ViewCastInfo();
        for (int i = 0; i <= stepCount; i++)
        {
            ViewCastInfo newViewCast = ViewCast(transform.eulerAngles.y - viewAngle / 2 + stepAngleSize * i);
            bool edgeDstThresholdExceeded = Mathf.Abs(oldViewCast.dst - newViewCast.dst) > edgeDstThreshold;
            // An edge lies between two rays when one hits and the other misses, or when both hit
            // at distances differing by more than edgeDstThreshold. The i > 0 check skips the
            // default first comparison.
            if (i > 0 && (oldViewCast.hit != newViewCast.hit || (oldViewCast.hit && edgeDstThresholdExceeded)))
            {
                EdgeInfo edge = FindEdge(oldViewCast, newViewCast);
                // A zero point means the bisection never moved that side, so nothing is added.
                if (edge.pointA != Vector3.zero) viewPoints.Add(edge.pointA);
                if (edge.pointB != Vector3.zero) viewPoints.Add(edge.pointB);
            }
            viewPoints.Add(newViewCast.point);
            oldViewCast = newViewCast;
        }

        // Vertex 0 stays at the local origin and serves as the shared corner of every triangle.
        int vertexCount = viewPoints.Count + 1;
        Vector3[] vertices = new Vector3[vertexCount];
        // A fan over n view points has n - 1 triangles. The first index of each triangle is left
        // at 0, pointing at the origin vertex.
        int[] triangles = new int[(vertexCount - 2) * 3];
        for (int i = 0; i < vertexCount - 1; i++)
        {
            // Points become local because the mesh lives in this transform's space, and each is
            // shifted along local forward by maskCutawayDst.
            vertices[i + 1] = transform.InverseTransformPoint(viewPoints[i]) + Vector3.forward * maskCutawayDst;
            if (i < vertexCount - 2)
            {
                triangles[i * 3 + 1] = i + 1;
                triangles[i * 3 + 2] = i + 2;
            }
        }
        viewMesh.Clear();
        viewMesh.vertices = vertices;
        viewMesh.triangles = triangles;
        viewMesh.RecalculateNormals();
    }

    /// <summary>
    /// Linearly remaps s from the range a1..a2 to b1..b2. For example, s = 5 from 0..10 to 0..100
    /// gives 50.
    /// </summary>
    float map(float s, float a1, float a2, float b1, float b2) {
        return b1 + (s - a1) * (b2 - b1) / (a2 - a1);
    }

    /// <summary>
    /// One ray's result: whether it hit, its end point, its length and the world yaw it was cast
    /// at.
    /// </summary>
    public struct ViewCastInfo
    {
        public bool hit;
        public Vector3 point;
        public float dst;
        public float angle;

        public ViewCastInfo(bool _hit, Vector3 _point, float _dst, float _angle)
        {
            hit = _hit;
            point = _point;
            dst = _dst;
            angle = _angle;
        }
    }

    /// <summary>
    /// Two points bracketing an edge found by FindEdge. A zero vector marks a side that was never
    /// reached.
    /// </summary>
    public struct EdgeInfo
    {
        public Vector3 pointA;
        public Vector3 pointB;


        public EdgeInfo(Vector3 _pointA, Vector3 _pointB)
        {
            pointA = _pointA;
            pointB = _pointB;
        }
    }

    /// <summary>
    /// Bisects between two ray angles. A midpoint that matches the min ray, with the same hit state
    /// and a close distance, moves the min side; any other moves the max side. Each iteration
    /// halves the gap, so a 2° step with 4 iterations narrows to 0.125°.
    /// </summary>
    EdgeInfo FindEdge(ViewCastInfo minViewCast, ViewCastInfo maxViewCast)
    {
        float minAngle = minViewCast.angle;
        float maxAngle = maxViewCast.angle;
        Vector3 minPoint = Vector3.zero;
        Vector3 maxPoint = Vector3.zero;
        for (int i = 0; i < edgeResolveIterations; i++)
        {
            float angle = (minAngle + maxAngle) / 2;
            ViewCastInfo newViewCast = ViewCast(angle);
            bool edgeDstThresholdExceeded = Mathf.Abs(minViewCast.dst - newViewCast.dst) > edgeDstThreshold;
            if (newViewCast.hit == minViewCast.hit && !edgeDstThresholdExceeded)
            {
                minAngle = angle;
                minPoint = newViewCast.point;
            }
            else
            {
                maxAngle = angle;
                maxPoint = newViewCast.point;
            }
        }
        return new EdgeInfo(minPoint, maxPoint);
    }

    ViewCastInfo ViewCast(float globalAngle)
    {
        Vector3 dir = DirFromAngle(globalAngle, true);
        if (Physics.Raycast(transform.position, dir, out RaycastHit hit, viewRadius, obstacleMask))
            return new ViewCastInfo(true, hit.point, hit.distance, globalAngle);
        // A miss ends at full viewRadius, so the mesh reaches the cone's edge there.
        return new ViewCastInfo(false, transform.position + dir * viewRadius, viewRadius, globalAngle);
    }

    public Vector3 DirFromAngle(float angleInDegrees, bool angleIsGlobal)
    {
        // Local angles get the object's yaw added. Sine feeds x and cosine feeds z, so 0° points
        // along world +Z and 90° along +X.
        if (!angleIsGlobal) angleInDegrees += transform.eulerAngles.y;
        return new Vector3(Mathf.Sin(angleInDegrees * Mathf.Deg2Rad), 0, Mathf.Cos(angleInDegrees * Mathf.Deg2Rad));
    }

}
