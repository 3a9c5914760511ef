// Stand-in for UnityEngine.Collider (Box, Sphere, Capsule, Mesh), CharacterController and Rigidbody: world bounds from the
// transform; a non-kinematic Rigidbody moves its transform by velocity each frame (no gravity, no collision response).
using System;
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial sharedMaterial, material;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal static Bounds Box(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 s = Vector3.Scale(size, t.lossyScale) * 0.5f; Quaternion r = t.rotation;
            Vector3 ax = r * new Vector3(s.x, 0, 0), ay = r * new Vector3(0, s.y, 0), az = r * new Vector3(0, 0, s.z);
            var e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(t.TransformPoint(center), e * 2);
        }
        public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!Cast(ray.origin, ray.direction, 0, out float d, out Vector3 n) || d > maxDistance) return false;
            hitInfo = new RaycastHit { m_Collider = this, distance = d, normal = n, point = ray.GetPoint(d) }; return true;
        }
        internal virtual bool OverlapsSphere(Vector3 c, float r) => bounds.SqrDistance(c) <= r * r;
        internal bool Overlaps(Collider o) => o is SphereCollider s ? OverlapsSphere(s.WorldCenter, s.WorldRadius) : this is SphereCollider m ? o.OverlapsSphere(m.WorldCenter, m.WorldRadius) : bounds.Intersects(o.bounds);
        internal virtual bool Cast(Vector3 o, Vector3 dir, float radius, out float dist, out Vector3 normal)
        {
            var b = bounds; b.Expand(radius * 2); normal = Vector3.zero;
            if (!b.IntersectRay(new Ray(o, dir), out dist)) return false;
            Vector3 p = o + dir * dist - b.center, e = b.extents; float best = -1;
            for (int i = 0; i < 3; i++)
            {
                float f = e[i] > 0 ? Math.Abs(p[i]) / e[i] : 1;
                if (f > best) { best = f; normal = Vector3.zero; normal[i] = Math.Sign(p[i]); }
            }
            if (dist == 0) normal = -dir;
            return true;
        }
    }

    public class PhysicMaterial : Object { public float bounciness, dynamicFriction = 0.6f, staticFriction = 0.6f; }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => Box(transform, center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f;
        internal Vector3 WorldCenter => transform.TransformPoint(center);
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        public override Bounds bounds => new Bounds(WorldCenter, Vector3.one * WorldRadius * 2);
        internal override bool OverlapsSphere(Vector3 c, float r) => (c - WorldCenter).sqrMagnitude <= (r + WorldRadius) * (r + WorldRadius);
        internal override bool Cast(Vector3 o, Vector3 dir, float radius, out float dist, out Vector3 normal)
        {
            float R = WorldRadius + radius; Vector3 m = o - WorldCenter; float b = Vector3.Dot(m, dir), c = m.sqrMagnitude - R * R;
            dist = 0; normal = Vector3.zero;
            if (c > 0 && b > 0) return false;
            float disc = b * b - c; if (disc < 0) return false;
            dist = Math.Max(0, -b - (float)Math.Sqrt(disc));
            normal = c <= 0 ? -dir : (o + dir * dist - WorldCenter).normalized; return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center; public float radius = 0.5f, height = 2f; public int direction = 1;
        public override Bounds bounds { get { var s = Vector3.one * radius * 2; s[direction] = Math.Max(height, radius * 2); return Box(transform, center, s); } }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh; public bool convex;
        public override Bounds bounds => sharedMesh != null ? Box(transform, sharedMesh.bounds.center, sharedMesh.bounds.size) : Box(transform, Vector3.zero, Vector3.one);
    }

    public class CharacterController : Collider
    {
        public Vector3 center; public float radius = 0.5f, height = 2f, slopeLimit = 45, stepOffset = 0.3f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded => true;
        public override Bounds bounds { get { var s = Vector3.one * radius * 2; s.y = Math.Max(height, radius * 2); return Box(transform, center, s); } }
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero; return CollisionFlags.None; }
        public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); return true; }
    }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    [Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic, useGravity = true, detectCollisions = true;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.Force ? force / mass * Time.fixedDeltaTime : mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : mode == ForceMode.Impulse ? force / mass : force;
        }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? torque : torque * Time.fixedDeltaTime; }
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { }
        internal override void Step(float dt)
        {
            if (isKinematic) return;
            transform.position += velocity * dt;
            if (angularVelocity.sqrMagnitude > 0) transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * Mathf.Rad2Deg * dt, angularVelocity) * transform.rotation;
        }
    }
}
