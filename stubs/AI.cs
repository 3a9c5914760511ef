// Stand-in for UnityEngine.AI: the nav mesh is everywhere walkable; a NavMeshAgent walks straight to its destination each frame.
using System;
namespace UnityEngine.AI;

public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }
public struct NavMeshHit { public Vector3 position; }
public sealed class NavMeshPath { public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid; }

public static class NavMesh
{
    public const int AllAreas = -1;
    /// <summary>
    /// Unlike Unity, which returns false when no NavMesh lies within maxDistance, this stub always
    /// succeeds at the source position.
    /// </summary>
    public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask) { hit = new NavMeshHit { position = sourcePosition }; return true; }
}

public class NavMeshAgent : Behaviour
{
    public float speed = 3.5f;
    public bool updateRotation = true, isStopped;
    [NoCopy] Vector3 m_Destination;
    public bool hasPath { get; private set; }
    public Vector3 destination { get => hasPath ? m_Destination : transform.position; set => SetDestination(value); }
    public bool SetDestination(Vector3 target)
    {
        if (!isActiveAndEnabled) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
        m_Destination = target; return hasPath = true;
    }
    public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) { path.status = NavMeshPathStatus.PathComplete; return true; }
    public bool Warp(Vector3 newPosition) { transform.position = newPosition; ResetPath(); return true; }
    public void ResetPath() => hasPath = false;
    internal override void Step(float dt)
    {
        if (!enabled || !hasPath || isStopped) return;
        Vector3 d = m_Destination - transform.position, flat = new(d.x, 0, d.z);
        // Moves straight at constant speed, with no acceleration or avoidance.
        transform.position = d.magnitude <= speed * dt ? m_Destination : transform.position + d.normalized * speed * dt;
        if (updateRotation && flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), 120f * dt);
        hasPath = transform.position != m_Destination;
    }
}
