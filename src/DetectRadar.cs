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

    public List<Transform> visibleTargets = new List<Transform>();

    public float meshResolution;
    public int edgeResolveIterations;
    public float edgeDstThreshold;
    public float maskCutawayDst;

    public MeshFilter viewMeshFilter;
    Mesh viewMesh;

    private bool needRecalc;
    private bool needReset;

    private WaitForSeconds dW = new WaitForSeconds(0.2f);

    private bool isActive;

    private Action<List<Transform>> detectHandler;

    public event Action<List<Transform>> onDetect
    {
        add { detectHandler += value; }
        remove { detectHandler -= value; }
    }

    void Start()
    {
    }
    

    void OnDisable()
    {
    }

    public void SetActiveRadar(bool state)
    {
    }

    IEnumerator FindTargetsWithDelay()
    {
        return null;
    }

    private void OnDrawGizmos()
    {
    }

    void FindVisibleTargets()
    {
    }

    void DrawFieldOfView() {
    }

    float map(float s, float a1, float a2, float b1, float b2) {
        return 0f;
    }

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

    EdgeInfo FindEdge(ViewCastInfo minViewCast, ViewCastInfo maxViewCast)
    {
        return default;
    }

    ViewCastInfo ViewCast(float globalAngle)
    {
        return default;
    }

    public Vector3 DirFromAngle(float angleInDegrees, bool angleIsGlobal)
    {
        return default;
    }

}
