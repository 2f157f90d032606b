// Part of the engine stand-in (stubs/UnityEngine): physics (raycasts, rigidbodies, character controllers).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        /// <summary>
        /// This gives the collider's own transform, unlike Unity, where a hit on a collider
        /// attached to a Rigidbody gives the Rigidbody's transform.
        /// </summary>
        public Transform transform => collider?.transform;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal const float eps = 1e-4f;

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity) => Raycast(ray, out RaycastHit hit, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity) => Raycast(new Ray(origin, direction), maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = default;
            bool any = false;
            foreach (Collider c in Collider.Live())
                if (c.Cast(ray, maxDistance, ref hitInfo))
                {
                    any = true;
                    maxDistance = hitInfo.distance;
                }
            return any;
        }

        // Slab test of a ray against the box min..max; enter is the entry distance, axis the entered face (+1..+3, sign = side).
        internal static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, float maxDistance, out float enter, out int axis)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(di) < 1e-12f)
                {
                    if (oi >= lo && oi <= hi)
                        continue;
                    enter = 0;
                    return false;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (Math.Min(t1, t2) > tmin)
                {
                    tmin = Math.Min(t1, t2);
                    axis = (i + 1) * (di > 0 ? -1 : 1);
                }
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            enter = tmin;
            return tmin <= tmax && tmax >= 0 && tmin <= maxDistance;
        }

        internal static List<Bounds> Obstacles(Bounds region, GameObject self)
        {
            List<Bounds> found = new List<Bounds>();
            foreach (Collider c in Collider.Live())
                if (!Within(c.transform, self.transform) && (c is MeshCollider || (c is BoxCollider && c.GetComponentInParent<Rigidbody>() == null)))
                    c.Gather(region, found);
            return found;
        }

        // Moves box b by m, axis by axis (y, x, z), stopping at the obstacles; returns the motion made.
        internal static Vector3 Sweep(Bounds b, Vector3 m, GameObject self)
        {
            Bounds region = b;
            region.Encapsulate(b.min + m);
            region.Encapsulate(b.max + m);
            List<Bounds> obs = Obstacles(region, self);
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float move = m[axis];
                foreach (Bounds o in obs)
                {
                    if (!Over(b, o, (axis + 1) % 3) || !Over(b, o, (axis + 2) % 3))
                        continue;
                    if (move < 0 && b.min[axis] >= o.max[axis] - eps)
                        move = Math.Max(move, o.max[axis] - b.min[axis]);
                    else if (move > 0 && b.max[axis] <= o.min[axis] + eps)
                        move = Math.Min(move, o.min[axis] - b.max[axis]);
                }
                m[axis] = move;
                b.min[axis] += move;
                b.max[axis] += move;
            }
            return m;
        }

        // How far box b rises onto the flat faces that reach into its lower half (into any of it when whole, as for a rigid body),
        // as the engine pushes bodies out of colliders.
        internal static float Lift(Bounds b, GameObject self, bool whole = false)
        {
            float lift = 0;
            foreach (Bounds o in Obstacles(b, self))
                if (o.max.y - o.min.y < eps && o.max.y > b.min.y + eps && o.max.y < (whole ? b.max.y : (b.min.y + b.max.y) / 2) && Over(b, o, 0) && Over(b, o, 2))
                    lift = Math.Max(lift, o.max.y - b.min.y);
            return lift;
        }

        static bool Within(Transform t, Transform self) => t != null && (t == self || Within(t.parent, self));
        internal static bool Over(Bounds a, Bounds b, int i) => a.min[i] < b.max[i] - eps && a.max[i] > b.min[i] + eps;
    }

    public struct Bounds
    {
        public Vector3 min, max;

        public Bounds(Vector3 center, Vector3 size)
        {
            min = center - size / 2;
            max = center + size / 2;
        }

        public Vector3 center => (min + max) / 2;
        public Vector3 size => max - min;

        public void Encapsulate(Vector3 p)
        {
            min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
            max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
        }

        public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
    }

    public abstract class Collider : Component
    {
        static readonly List<Collider> all = new List<Collider>();
        public bool enabled = true;

        protected Collider()
        {
            all.Add(this);
        }

        internal static void Forget(Collider c) => all.Remove(c);
        internal static void ForgetAll() => all.Clear();

        internal static IEnumerable<Collider> Live()
        {
            foreach (Collider c in all.ToArray())
                if (c.enabled && !c.destroyed && c.go.activeInHierarchy)
                    yield return c;
        }

        /// <summary>
        /// These defaults find nothing, and CharacterController keeps them, so a raycast never hits
        /// a controller here, unlike Unity, where its capsule is hit like any collider.
        /// </summary>
        internal virtual bool Cast(Ray ray, float maxDistance, ref RaycastHit hit) => false;
        internal virtual void Gather(Bounds region, List<Bounds> found)
        {
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        internal Bounds Box()
        {
            Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
            return b;
        }

        internal override bool Cast(Ray ray, float maxDistance, ref RaycastHit hit)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            if (!Physics.Slab(o, d, center - size / 2, center + size / 2, maxDistance, out float t, out int axis) || t < 0)
                return false;
            Vector3 n = Vector3.zero;
            n[Math.Abs(axis) - 1] = Math.Sign(axis);
            hit = new RaycastHit { point = ray.GetPoint(t), normal = transform.TransformDirection(n), distance = t, collider = this };
            return true;
        }

        internal override void Gather(Bounds region, List<Bounds> found)
        {
            Bounds b = Box();
            if (b.Intersects(region))
                found.Add(b);
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        [NonSerialized] Mesh cachedMesh;
        [NonSerialized] int cachedVersion, cachedStamp;
        [NonSerialized] Vector3[] world;
        [NonSerialized] Bounds box;

        [NonSerialized] Dictionary<(int, int, int), List<int>> grid;

        static (int, int, int) Cell(Vector3 p) => ((int)Math.Floor(p.x), (int)Math.Floor(p.y), (int)Math.Floor(p.z));
        static int[] Ints(Vector3 p) => new[] { (int)Math.Floor(p.x), (int)Math.Floor(p.y), (int)Math.Floor(p.z) };

        // World-space triangle corners, three a triangle, and a grid of unit cells listing the triangles
        // touching each; rebuilt when the mesh or the transform changes.
        Vector3[] Triangles()
        {
            if (world != null && cachedMesh == sharedMesh && cachedVersion == sharedMesh?.version && cachedStamp == transform.WorldStamp)
                return world;
            cachedMesh = sharedMesh;
            cachedVersion = sharedMesh?.version ?? 0;
            cachedStamp = transform.WorldStamp;
            int[] tris = sharedMesh?.triangles ?? new int[0];
            Vector3[] verts = sharedMesh?.vertices;
            world = new Vector3[tris.Length - tris.Length % 3];
            grid = new Dictionary<(int, int, int), List<int>>();
            for (int i = 0; i < world.Length; i++)
                world[i] = transform.TransformPoint(verts[tris[i]]);
            box = new Bounds(world.Length > 0 ? world[0] : transform.position, Vector3.zero);
            for (int i = 0; i < world.Length; i += 3)
            {
                Bounds b = Of(world, i);
                box.Encapsulate(b.min);
                box.Encapsulate(b.max);
                var (x0, y0, z0) = Cell(b.min);
                var (x1, y1, z1) = Cell(b.max);
                for (int x = x0; x <= x1; x++)
                    for (int y = y0; y <= y1; y++)
                        for (int z = z0; z <= z1; z++)
                        {
                            if (!grid.TryGetValue((x, y, z), out List<int> list))
                                grid[(x, y, z)] = list = new List<int>();
                            list.Add(i);
                        }
            }
            return world;
        }

        static Bounds Of(Vector3[] w, int i)
        {
            Bounds b = new Bounds(w[i], Vector3.zero);
            b.Encapsulate(w[i + 1]);
            b.Encapsulate(w[i + 2]);
            return b;
        }

        // Walks the grid cells along the ray and tests their triangles, front faces only.
        internal override bool Cast(Ray ray, float maxDistance, ref RaycastHit hit)
        {
            Vector3[] w = Triangles();
            Vector3 d = ray.direction;
            if (w.Length == 0 || !Physics.Slab(ray.origin, d, box.min - Vector3.one * 1e-3f, box.max + Vector3.one * 1e-3f, maxDistance, out float t, out int a0))
                return false;
            t = Math.Max(t, 0);
            int[] cell = Ints(ray.GetPoint(t)), lo = Ints(box.min), hi = Ints(box.max), step = new int[3];
            float[] next = new float[3], delta = new float[3];
            for (int k = 0; k < 3; k++)
            {
                step[k] = d[k] > 0 ? 1 : -1;
                delta[k] = d[k] == 0 ? float.PositiveInfinity : 1 / Math.Abs(d[k]);
                next[k] = d[k] == 0 ? float.PositiveInfinity : (cell[k] + (d[k] > 0 ? 1 : 0) - ray.origin[k]) / d[k];
            }
            bool any = false;
            while (t <= maxDistance)
            {
                if (grid.TryGetValue((cell[0], cell[1], cell[2]), out List<int> list))
                    foreach (int i in list)
                        if (Hit(ray, w, i, ref maxDistance, ref hit))
                            any = true;
                int k = next[0] < next[1] ? (next[0] < next[2] ? 0 : 2) : (next[1] < next[2] ? 1 : 2);
                t = next[k];
                if (any && maxDistance <= t)
                    break;
                cell[k] += step[k];
                next[k] += delta[k];
                if (cell[k] < lo[k] - 1 || cell[k] > hi[k] + 1)
                    break;
            }
            return any;
        }

        bool Hit(Ray ray, Vector3[] w, int i, ref float maxDistance, ref RaycastHit hit)
        {
            Vector3 e1 = w[i + 1] - w[i], e2 = w[i + 2] - w[i], n = Vector3.Cross(e1, e2);
            if (Vector3.Dot(n, ray.direction) >= 0)
                return false;
            Vector3 p = Vector3.Cross(ray.direction, e2), s = ray.origin - w[i], q = Vector3.Cross(s, e1);
            float det = Vector3.Dot(e1, p), u = Vector3.Dot(s, p) / det, v = Vector3.Dot(ray.direction, q) / det, t = Vector3.Dot(e2, q) / det;
            if (Math.Abs(det) < 1e-12f || u < 0 || v < 0 || u + v > 1 || t < 0 || t > maxDistance)
                return false;
            maxDistance = t;
            hit = new RaycastHit { point = ray.GetPoint(t), normal = n.normalized, distance = t, collider = this };
            return true;
        }

        internal override void Gather(Bounds region, List<Bounds> found)
        {
            Vector3[] w = Triangles();
            if (w.Length == 0 || !box.Intersects(region))
                return;
            HashSet<int> seen = new HashSet<int>();
            var (x0, y0, z0) = Cell(region.min);
            var (x1, y1, z1) = Cell(region.max);
            for (int x = x0; x <= x1; x++)
                for (int y = y0; y <= y1; y++)
                    for (int z = z0; z <= z1; z++)
                        if (grid.TryGetValue((x, y, z), out List<int> list))
                            foreach (int i in list)
                                if (seen.Add(i) && Of(w, i).Intersects(region))
                                    found.Add(Of(w, i));
        }
    }

    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;
        public Vector3 center;
        public bool isGrounded { get; private set; }

        // The capsule is taken as the axis-aligned box of its radius and height; a box sunk into a step is first lifted onto it.
        public CollisionFlags Move(Vector3 motion)
        {
            Bounds box = new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2));
            float lift = Physics.Lift(box, gameObject);
            transform.position += new Vector3(0, lift, 0);
            box.min.y += lift;
            box.max.y += lift;
            Vector3 made = Physics.Sweep(box, motion, gameObject);
            transform.position += made;
            CollisionFlags flags = (made.x != motion.x || made.z != motion.z ? CollisionFlags.Sides : 0)
                | (made.y != motion.y ? (motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above) : 0);
            isGrounded = (flags & CollisionFlags.Below) != 0;
            return flags;
        }
    }

    public class Rigidbody : Component
    {
        static readonly List<Rigidbody> all = new List<Rigidbody>();
        public Vector3 velocity;
        [NonSerialized] Vector3 force;
        [NonSerialized] bool touching, stepped;
        [NonSerialized] Vector3 last;

        public Rigidbody()
        {
            all.Add(this);
        }

        public void AddForce(Vector3 f) => force += f;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));

        internal static void Forget(Rigidbody r) => all.Remove(r);
        internal static void ForgetAll() => all.Clear();

        internal static void StepAll()
        {
            foreach (Rigidbody r in all.ToArray())
                if (!r.destroyed && r.go.activeInHierarchy)
                    r.Step();
        }

        void Step()
        {
            float dt = Time.deltaTime;
            // Gravity is always applied and forces act as accelerations, as for a Unity body of
            // mass 1 with useGravity on. There is no mass, drag or kinematic setting here.
            velocity += (force + Physics.gravity) * dt;
            force = Vector3.zero;
            // The body is the box of its collider's size, kept axis-aligned as it turns.
            BoxCollider[] boxes = GetComponentsInChildren<BoxCollider>();
            Bounds body = boxes.Length > 0 ? new Bounds(boxes[0].transform.TransformPoint(boxes[0].center), boxes[0].size) : new Bounds(transform.position, Vector3.one * 0.1f);
            // A move made since the last step (Translate) is swept from where the body was, so a block stops it;
            // one of half a block or more is a teleport and is taken as it is.
            Vector3 moved = transform.position - last;
            if (stepped && moved.magnitude < 0.5f)
            {
                body.min -= moved;
                body.max -= moved;
                Vector3 kept = Physics.Sweep(body, moved, gameObject);
                transform.position += kept - moved;
                body.min += kept;
                body.max += kept;
            }
            // A body moved into a step is pushed up onto it, as the engine pushes bodies out of colliders.
            float lift = Physics.Lift(body, gameObject, true);
            transform.position += new Vector3(0, lift, 0);
            body.min.y += lift;
            body.max.y += lift;
            Vector3 want = velocity * dt, made = Physics.Sweep(body, want, gameObject);
            transform.position += made;
            bool hit = false;
            for (int i = 0; i < 3; i++)
                if (made[i] != want[i])
                {
                    velocity[i] = 0;
                    hit = true;
                }
            if (made.y != want.y && want.y < 0)
            {
                Vector3 h = new Vector3(velocity.x, 0, velocity.z);
                float s = h.magnitude;
                if (s > 0)
                    velocity = h * (Math.Max(0, s - 0.6f * -Physics.gravity.y * dt) / s);
            }
            if (hit && !touching)
                Host.SendAll(gameObject, "OnCollisionEnter", new Collision());
            touching = hit;
            last = transform.position;
            stepped = true;
        }
    }
}
