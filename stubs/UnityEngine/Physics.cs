// Stand-in for the Unity engine's physics: colliders (box, sphere and mesh, each hit as its box), Physics.Raycast
// against them, and rigidbodies that move by their velocity, gravity and forces once a frame.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    public class Mesh : Object
    {
        /// <summary>
        /// A new mesh has a unit box as its bounds here, whereas in Unity a new empty mesh has
        /// zero-sized bounds.
        /// </summary>
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        /// <summary>The baked mesh takes the shape of the shared mesh.</summary>
        public void BakeMesh(Mesh mesh) => mesh.bounds = sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
    }

    public struct RaycastHit
    {
        /// <summary>Where on the collider the ray hit, 0 to 1 across its box seen from the front (x, y).</summary>
        public Vector2 textureCoord { get; internal set; }
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>The box that is hit, in the collider's own space.</summary>
        internal abstract Bounds LocalBox { get; }

        /// <summary>Whether the ray hits this collider within maxDistance, and where.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!Raycast(ray, out float localDistance)) return false;
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 local = o + (t.InverseTransformPoint(ray.origin + ray.direction) - o) * localDistance;
            Vector3 p = t.TransformPoint(local);
            float distance = (p - ray.origin).magnitude;
            if (distance > maxDistance) return false;
            Bounds box = LocalBox;
            // textureCoord is filled for every collider from its box, unlike Unity, which gives
            // the mesh's UV at the hit only for a MeshCollider and zero for other colliders.
            hitInfo = new RaycastHit
            {
                collider = this, point = p, distance = distance,
                textureCoord = new Vector2((local.x - box.min.x) / box.size.x, (local.y - box.min.y) / box.size.y),
            };
            return true;
        }

        internal bool Raycast(Ray ray, out float distance)
        {
            distance = 0f;
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Bounds box = LocalBox;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float lo = axis == 0 ? box.min.x : axis == 1 ? box.min.y : box.min.z, hi = axis == 0 ? box.max.x : axis == 1 ? box.max.y : box.max.z;
                if (Math.Abs(da) < 1e-8f)
                {
                    if (oa < lo || oa > hi) return false;
                    continue;
                }
                float a = (lo - oa) / da, b = (hi - oa) / da;
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            // A ray whose origin is inside the box hits at distance 0 here, whereas Unity's
            // raycasts do not detect a collider that contains the ray's origin.
            if (near > far || far < 0f) return false;
            distance = Math.Max(near, 0f);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds LocalBox => new Bounds(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Bounds LocalBox => new Bounds(center, Vector3.one * (radius * 2f));
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// Without a mesh the collider is still hit as a unit box in this stub, whereas in Unity a
        /// MeshCollider with no mesh has no shape to hit.
        /// </summary>
        internal override Bounds LocalBox => sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
    }

    public class Rigidbody : Component
    {
        Vector3 m_Force;

        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: m_Force += force / mass; break;
                case ForceMode.Acceleration: m_Force += force; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        /// <summary>
        /// Nothing collides in this stub, so bodies pass through colliders, unlike Unity's physics,
        /// which resolves contacts.
        /// </summary>
        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += (m_Force + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
                transform.position += velocity * dt;
            }
            m_Force = Vector3.zero;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        /// <summary>
        /// ~0 takes in every layer, unlike Unity's default mask, which leaves out the Ignore
        /// Raycast layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, ~0);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, ~0);

        /// <summary>The nearest enabled collider on an active object of the layer mask that the ray hits within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            bool hit = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                if (!c.Raycast(ray, out RaycastHit h, best)) continue;
                best = h.distance;
                hitInfo = h;
                hit = true;
            }
            return hit;
        }

        /// <summary>Moves the rigidbodies of active objects by one step.</summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Step(dt);
        }
    }

    public class ProceduralMaterial : Material
    {
        public void SetProceduralColor(string name, Color value) => SetColor(name, value);

        /// <summary>There are no textures to rebuild: the colours set are read back as they are.</summary>
        public void RebuildTextures() { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
