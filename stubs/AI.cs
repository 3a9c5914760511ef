// Stand-in for UnityEngine.AI: the nav mesh is everywhere walkable; a NavMeshAgent walks straight to its destination each frame.
using System;
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public struct NavMeshHit { public Vector3 position, normal; public float distance; public int mask; public bool hit; }

    public sealed class NavMeshPath
    {
        public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
        public Vector3[] corners = new Vector3[0];
        public void ClearCorners() { corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
        public int GetCornersNonAlloc(Vector3[] results) { int n = Math.Min(results.Length, corners.Length); Array.Copy(corners, results, n); return n; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0, mask = 1, hit = true }; return true;
        }
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition }; path.status = NavMeshPathStatus.PathComplete; return true;
        }
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, normal = Vector3.up, distance = Vector3.Distance(sourcePosition, targetPosition) }; return false;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, radius = 0.5f, height = 2f, baseOffset;
        public bool updateRotation = true, updatePosition = true, autoBraking = true;
        public int areaMask = NavMesh.AllAreas;
        [NoCopy] Vector3 m_Destination; [NoCopy] bool m_HasPath, m_Stopped; [NoCopy] Vector3 m_Velocity;
        public bool isStopped { get => m_Stopped; set => m_Stopped = value; }
        public bool hasPath => m_HasPath;
        public bool pathPending => false;
        public bool isOnNavMesh => isActiveAndEnabled;
        public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
        public Vector3 desiredVelocity => m_HasPath && !m_Stopped ? (m_Destination - transform.position).normalized * speed : Vector3.zero;
        public Vector3 nextPosition { get => transform.position; set => transform.position = value; }
        public Vector3 steeringTarget => m_HasPath ? m_Destination : transform.position;
        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
        public float remainingDistance => m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f;
        public Vector3 destination { get => m_HasPath ? m_Destination : transform.position; set => SetDestination(value); }
        public NavMeshPath path { get { var p = new NavMeshPath(); if (m_HasPath) NavMesh.CalculatePath(transform.position, m_Destination, areaMask, p); return p; } }
        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            m_Destination = target; m_HasPath = true; return true;
        }
        public bool SetPath(NavMeshPath p) => p.corners.Length > 0 && SetDestination(p.corners[p.corners.Length - 1]);
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath p) => NavMesh.CalculatePath(transform.position, targetPosition, areaMask, p);
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; m_HasPath = false; m_Velocity = Vector3.zero; return true; }
        public void ResetPath() { m_HasPath = false; m_Velocity = Vector3.zero; }
        public void Move(Vector3 offset) => transform.position += offset;
        public void Stop() => m_Stopped = true;
        public void Resume() => m_Stopped = false;
        internal override void Step(float dt)
        {
            if (!enabled || !m_HasPath) return;
            if (m_Stopped) { m_Velocity = Vector3.zero; return; }
            Vector3 d = m_Destination - transform.position; float dist = d.magnitude;
            if (dist <= Math.Max(stoppingDistance, 1e-4f)) { m_HasPath = false; m_Velocity = Vector3.zero; return; }
            float step = Math.Min(speed * dt, dist - stoppingDistance);
            m_Velocity = d / dist * speed;
            if (updatePosition) transform.position += d / dist * step;
            var flat = new Vector3(d.x, 0, d.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
            if (dist - step <= Math.Max(stoppingDistance, 1e-4f)) { m_HasPath = false; m_Velocity = Vector3.zero; }
        }
    }
}
